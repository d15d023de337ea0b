/*
 * Immutable IEvent carrying three flags (single payment button, unlimited, PayPal), set once by
 * the constructor and exposed read-only.
 */
using Analytics;
using Toggling;

namespace Analytics.Google
{
    public class SpeedPackPaySelectedEvent : IEvent
    {
        /// <summary>
        /// Arguments are ordered button, unlimited, PayPal, unlike the property declarations, so
        /// positional callers must follow this order.
        /// </summary>
        public SpeedPackPaySelectedEvent(bool isSinglePaymentButton, bool isUnlimited, bool isPaypal)
        {
            IsSinglePaymentButton = isSinglePaymentButton;
            IsUnlimited = isUnlimited;
            IsPaypal = isPaypal;
        }

        public bool IsUnlimited { get; }
        public bool IsPaypal { get; }
        public bool IsSinglePaymentButton { get; }
    }
}
