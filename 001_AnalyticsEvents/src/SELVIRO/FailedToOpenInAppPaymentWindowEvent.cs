/*
 * Event with no data, whose only information is its type.
 */
namespace Analytics.Events.SELVIRO
{
    public class FailedToOpenInAppPaymentWindowEvent : IEvent
    {
        public FailedToOpenInAppPaymentWindowEvent()
        {
        }
    }
}
