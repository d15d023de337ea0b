
/*
 * Holds an optional application short name. The value defaults to null when the caller omits the
 * argument.
 */
namespace Analytics.Events.SELVIRO
{
    public class CommonActivationWindowClosedEvent : IEvent
    {
        public CommonActivationWindowClosedEvent(string applicationShortName = null)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
