/*
 * Data-free event whose only information is its type.
 */
namespace Analytics.Events.SELVIRO
{
    public class InAppPaymentWindowSuccessfullyOpenedEvent : IEvent
    {
        public InAppPaymentWindowSuccessfullyOpenedEvent()
        {
        }
    }
}
