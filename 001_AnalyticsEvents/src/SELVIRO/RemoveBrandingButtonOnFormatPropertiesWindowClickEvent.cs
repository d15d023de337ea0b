/*
 * Carries a single format string, which is given to the constructor and read-only afterwards.
 */
namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingButtonOnFormatPropertiesWindowClickEvent : IEvent
    {
        public RemoveBrandingButtonOnFormatPropertiesWindowClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
