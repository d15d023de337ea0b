/*
 * Carries one format string, which is set when the event is constructed.
 */
namespace Analytics.Events.SELVIRO
{
    public class CloseRemoveBrandingPopupEvent : IEvent
    {
        public CloseRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
