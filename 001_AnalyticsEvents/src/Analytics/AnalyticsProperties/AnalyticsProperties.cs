namespace Analytics.AnalyticsProperties
{
    /// <summary>
    /// Settings of the accumulative senders: whether events may be sent at all, and how many are
    /// batched into one post.
    /// </summary>
    public class AnalyticsProperties
    {
        public bool AllowedSendToServer { get; set; }

        public int ChunkSize { get; set; }
    }
}
