/*
 * Pairs a payment session id with its offer; both are set once at construction and are not
 * validated.
 */
using System;

namespace Monetization.Payments
{
    public class PaymentInfo : IPaymentInfo
    {
        public PaymentInfo(Guid paymentSessionId, IOffer offer)
        {
            PaymentSessionId = paymentSessionId;
            Offer = offer;
        }

        public Guid PaymentSessionId { get; }

        public IOffer Offer { get; }
    }
}
