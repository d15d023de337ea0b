/*
 * Records a pack name, a payment-system string and an offer-type string, all supplied to the
 * constructor and read-only afterwards.
 */
using System.Runtime.CompilerServices;

namespace Analytics.Events.SELVIRO
{
    public class ClickPaymentButtonEvent : IEvent
    {
        public ClickPaymentButtonEvent(
            string packName,
            string paymentSystem,
            string offerType)
        {
            PackName = packName;
            PaymentSystem = paymentSystem;
            OfferType = offerType;
        }

        public string PackName { get; }

        public string PaymentSystem { get; }

        public string OfferType { get; }
    }
}
