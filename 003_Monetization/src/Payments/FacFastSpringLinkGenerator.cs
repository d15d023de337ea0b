/*
 * Builds a FastSpring one-step checkout link for a payment. The offer's product is mapped to a
 * checkout id, and the price, currency code and session id are passed along; the session id also
 * goes in as a Guid before the link is generated.
 */
using Common.Tools;

namespace Monetization.Payments
{
    public class FacFastSpringLinkGenerator : ILinkGenerator 
    {
        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // No analytics sender is given here. The cast on null pins the argument's type, and
            // the session id travels as its string form.
            var fsPayment = FastSpringPayment.CreateOneStepPayment(
                GetProductId(paymentInfo.Offer.Product), (IWebPaymentAnalyticsSender)null, paymentInfo.Offer.Price,
                paymentInfo.PaymentSessionId.ToString(), paymentInfo.Offer.Currency.ToCurrencyCode());

            // This call comes before GenerateLink, so the Guid is already set when the link is
            // built.
            fsPayment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);

            return fsPayment.GenerateLink();
        }

        /// <summary>
        /// Only the two audio products have checkout ids. Unknown throws InvalidOperationException,
        /// and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetProductId(Products product)
        {
            switch (product)
            {
                case Products.InfinitePackUnlimited:
                    return "dravotoaudioconverterinfinitepackunlimited";
                case Products.InfinitePackOneYear:
                    return "dravotoaudioconverterinfinitepack1year";
                case Products.Unknown:
                    throw new System.InvalidOperationException("Unknown product");
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
