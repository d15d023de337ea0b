/*
 * Holds a single format string, which is set once by the constructor.
 */
namespace Analytics.Events.SELVIRO
{
    public class FormatPropertiesWindowClosedEvent : IEvent
    {
        public FormatPropertiesWindowClosedEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
