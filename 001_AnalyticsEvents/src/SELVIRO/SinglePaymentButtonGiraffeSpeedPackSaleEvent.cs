/*
 * Immutable IEvent carrying two flags, single payment button and PayPal, set once by the
 * constructor without validation and exposed read-only.
 */
using Analytics;
using Toggling;

namespace Analytics.Events.SELVIRO
{
    public class SinglePaymentButtonGiraffeSpeedPackSaleEvent : IEvent
    {
        public SinglePaymentButtonGiraffeSpeedPackSaleEvent(bool isSinglePaymentButton, bool isPaypal)
        {
            IsSinglePaymentButton = isSinglePaymentButton;
            IsPaypal = isPaypal;
        }

        public bool IsSinglePaymentButton { get; }
        public bool IsPaypal { get; }
    }
}
