/*
 * Carries one format string, which is fixed by the constructor.
 */
namespace Analytics.Events.SELVIRO
{
    public class ClickConvertToButtonEvent : IEvent
    {
        public string Format { get; }

        public ClickConvertToButtonEvent(string format)
        {
            Format = format;
        }
    }
}
