/*
 * Holds an error URL and an error message, both passed to the constructor and read-only
 * afterwards.
 */
namespace Analytics.Events.FVD
{
    public class YoutubeParsingFailedEvent : IEvent
    {
        public YoutubeParsingFailedEvent(string errorUrl, string errorMessage)
        {
            ErrorUrl = errorUrl;
            ErrorMessage = errorMessage;
        }

        public string ErrorUrl { get; }
        public string ErrorMessage { get; }
    }
}
