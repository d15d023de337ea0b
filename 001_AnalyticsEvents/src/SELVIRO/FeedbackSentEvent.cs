/*
 * An event carrying one integer rate, passed in unchecked and read-only afterwards.
 */
namespace Analytics.Events.SELVIRO
{
    public class FeedbackSentEvent : IEvent
    {
        public FeedbackSentEvent(int rate)
        {
            Rate = rate;
        }

        public int Rate { get; }
    }
}
