/*
 * Holds one URL string, which is set once by the constructor.
 */
namespace Analytics.Events.FVD
{
    public class PasteUrlEvent : IEvent
    {
        public PasteUrlEvent(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
