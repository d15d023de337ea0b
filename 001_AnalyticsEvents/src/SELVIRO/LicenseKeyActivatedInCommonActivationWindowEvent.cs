/*
 * An event with an optional application short name. When the caller omits it, the name stays null.
 */
namespace Analytics.Events.SELVIRO
{
    public class LicenseKeyActivatedInCommonActivationWindowEvent : IEvent
    {
        public LicenseKeyActivatedInCommonActivationWindowEvent(string applicationShortName = null)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
