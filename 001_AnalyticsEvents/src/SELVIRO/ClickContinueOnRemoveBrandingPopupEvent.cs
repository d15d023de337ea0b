/*
 * Holds a single format string, which is set once at construction.
 */
namespace Analytics.Events.SELVIRO
{
    public class ClickContinueOnRemoveBrandingPopupEvent : IEvent
    {
        public ClickContinueOnRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
