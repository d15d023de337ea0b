/*
 * Holds a URL with an optional link-validity flag and a video count; when omitted, validity
 * defaults to null and the count defaults to zero.
 */
namespace Analytics.Events.FVD
{
    public class AddUrlToDownloadEvent : IEvent
    {
        public AddUrlToDownloadEvent(string url, bool? isValidLink = null, int videoCount = 0)
        {
            IsValidLink = isValidLink;
            VideoCount = videoCount;
            Url = url;
        }

        public bool? IsValidLink { get; }

        public int VideoCount { get; }

        public string Url { get; }
    }
}
