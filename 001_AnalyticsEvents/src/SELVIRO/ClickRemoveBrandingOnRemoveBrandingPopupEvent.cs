/*
 * Holds a single format string, which is given once to the constructor and not changed.
 */
namespace Analytics.Events.SELVIRO
{
    public class ClickRemoveBrandingOnRemoveBrandingPopupEvent : IEvent
    {
        public ClickRemoveBrandingOnRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
