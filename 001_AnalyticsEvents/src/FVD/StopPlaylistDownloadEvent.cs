/*
 * The constructor sets only the "WxH" VideoQuality; the remaining fields have public setters. Size
 * is a double here, whereas the playlist start event uses a long.
 */
namespace Analytics.Events.FVD
{
    public class StopPlaylistDownloadEvent : IEvent
    {
        public StopPlaylistDownloadEvent(int videoWidth, int videoHeight)
        {
            VideoQuality = $"{videoWidth}x{videoHeight}";
        }

        public string Format { get; set; }

        public string VideoQuality { get; }

        public double Size { get; set; }

        public string Duration { get; set; }

        public int CountVideo { get; set; }
    }
}
