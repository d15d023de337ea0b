/*
 * Holds one format string, which is fixed at construction.
 */
namespace Analytics.Events.SELVIRO
{
    public class PlayConvertedFileClickEvent : IEvent
    {
        public PlayConvertedFileClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
