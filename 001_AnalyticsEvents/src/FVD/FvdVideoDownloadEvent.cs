/*
 * Download event holding size, format, duration and a quality string.
 */
namespace Analytics.Events.FVD
{
    public class FvdVideoDownloadEvent : IEvent
    {
        public long Size { get; }
        public string Format { get; }
        public string Duration { get; set; }
        public string VideoQuality { get; set; }

        public FvdVideoDownloadEvent(long size, string format, int videoWidth, int videoHeight, string duration)
        {
            Size = size;
            Format = format;
            // Width and height are combined as "WxH", so 1920 and 1080 give "1920x1080".
            VideoQuality = $"{videoWidth}x{videoHeight}";
            Duration = duration;
        }
    }
}
