namespace Analytics {
    /// <summary>
    /// Marks a class as an analytics event that IAnalytics and the senders take.
    /// </summary>
    public interface IEvent {
    }
}
