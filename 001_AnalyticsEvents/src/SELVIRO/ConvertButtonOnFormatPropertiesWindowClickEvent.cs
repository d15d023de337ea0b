/*
 * Holds one format string, which is fixed at construction and read-only afterwards.
 */
namespace Analytics.Events.SELVIRO
{
    public class ConvertButtonOnFormatPropertiesWindowClickEvent : IEvent
    {
        public ConvertButtonOnFormatPropertiesWindowClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
