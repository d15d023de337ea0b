/*
 * Declares one entry point that accepts an event and returns nothing.
 */
namespace Analytics {
    public interface IAnalytics {
        void HandleEvent(IEvent e);
    }
}
