/*
 * Holds two unrelated event types: an IDelayedEvent whose NeedToSend flag callers may change after
 * creation, and a payload-free IEvent.
 */
namespace Analytics.Events.SELVIRO
{
    public class MegaPackAdvertisingShow : IDelayedEvent
    {
        public bool NeedToSend { get; set; }
    }

    public class FeedbackBannerClosedEvent : IEvent
    {
        public FeedbackBannerClosedEvent()
        {
        }
    }
}
