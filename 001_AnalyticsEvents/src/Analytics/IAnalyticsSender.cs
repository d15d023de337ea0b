/*
 * Declares a send operation for one event that reports its outcome as a boolean.
 */
namespace Analytics {
    public interface IAnalyticsSender {
        bool Send(IEvent @event);
    }
}
