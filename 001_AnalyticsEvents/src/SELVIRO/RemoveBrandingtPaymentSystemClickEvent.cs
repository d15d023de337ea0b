/*
 * Holds three caller-supplied strings, a payment-system type, an offer type and a From value, all
 * fixed at construction and exposed through get-only properties.
 */
namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingtPaymentSystemClickEvent : IEvent
    {
        public RemoveBrandingtPaymentSystemClickEvent(string paymentSystemType, string offerType, string from)
        {
            PaymentSystemType = paymentSystemType;
            OfferType = offerType;
            From = from;
        }

        public string PaymentSystemType { get; }

        public string OfferType { get; }

        public string From { get; }
    }
}
