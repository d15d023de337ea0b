/*
 * Carries one integer count, which is fixed when the event is constructed.
 */
namespace Analytics.Events.FVD
{
    public class MaxDownloadsCountAtSameTimeEvent : IEvent
    {
        public int Count { get; }

        public MaxDownloadsCountAtSameTimeEvent(int count)
        {
            Count = count;
        }
    }
}
