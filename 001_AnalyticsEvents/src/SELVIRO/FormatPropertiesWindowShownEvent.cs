/*
 * Carries one format string, which is supplied when the event is created.
 */
namespace Analytics.Events.SELVIRO
{
    public class FormatPropertiesWindowShownEvent : IEvent
    {
        public FormatPropertiesWindowShownEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
