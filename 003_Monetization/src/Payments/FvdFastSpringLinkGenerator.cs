/*
 * Builds a hosted payment link for an offer. It picks a payment type from the offer's type and
 * fills it with the product's store identifier, price, currency and payment session id. It then
 * asks the payment to render the link. GetProductId maps each supported product value to a fixed
 * identifier string and throws for Unknown or unmapped values, so a new product needs a case there
 * before links can be generated for it.
 */
using System;
using Common.Tools;

namespace Monetization.Payments
{
    public class FvdFastSpringLinkGenerator : ILinkGenerator
    {
        /// <summary>
        /// Generates the payment link for the specified payment info.
        /// </summary>
        /// <param name="paymentInfo">The payment info.</param>
        /// <returns>Generated link.</returns>
        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            WebPayment payment;
            // Every offer type other than Subscription, including any added later, takes the
            // one-step branch. Only Subscription goes through CreatePayment, which takes an extra
            // trailing argument that is passed as null here.
            if (paymentInfo.Offer.Type != OfferType.Subscription)
            {
                payment = FastSpringPayment.CreateOneStepPayment(
                    GetProductId(paymentInfo.Offer.Product),
                    null,
                    paymentInfo.Offer.Price,
                    paymentInfo.PaymentSessionId.ToString(),
                    paymentInfo.Offer.Currency.ToCurrencyCode());
            }
            else
            {
                payment = FastSpringPayment.CreatePayment(
                    GetProductId(paymentInfo.Offer.Product),
                    null,
                    paymentInfo.Offer.Price,
                    paymentInfo.PaymentSessionId.ToString(),
                    paymentInfo.Offer.Currency.ToCurrencyCode(),
                    null);
            }

            // The session id was already passed as a string when the payment was created. It is
            // set again here as a Guid, before GenerateLink builds the returned string.
            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        private static string GetProductId(Products product)
        {
            // Several sale products share one identifier: PremiumSale, ConversionPremiumSale and
            // FvdTotalPackSale all return premiumpacksale.
            switch (product)
            {
#region Free Video Downloader
                case Products.PremiumUnlimited:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.PremiumOneYear:
                    return "dravotovideodownloaderpremiumpack1year";
                case Products.PremiumSale:
                    return "premiumpacksale";
                case Products.FvdRemoveBrandingPackUnlimited:
                    return "dravotovideodownloaderremovebrandingunlimited";
                case Products.FvdRemoveBrandingPackOneYear:
                    return "dravotovideodownloaderremovebranding1year";
                case Products.FvdRemoveBrandingPackSale:
                    return "removebrandingsale";
#endregion
#region Free Video Converter
                case Products.ConversionPremiumUnlimited:
                    return "premiumconversionunlimited";
                case Products.ConversionPremiumOneYear:
                    return "premiumconversion1year";
                case Products.ConversionPremiumSale:
                    return "premiumpacksale";
#endregion
#region Fvd
                case Products.FvdTotalPackUnlimited:
                    return "fvdpremiumpackunlimited";
                case Products.FvdTotalPackOneYear:
                    return "fvdpremiumpack1year";
                case Products.FvdTotalPackSale:
                    return "premiumpacksale";
#endregion
#region FVl
                case Products.FvdRemoveBrandingSubscriptionMonth:
                    return "dravotovideodownloaderremovebranding1month";
                case Products.FvdPremiumPackSubscriptionMonth:
                    return "dravotovideodownloaderpremiumpack1month";

                // Unknown throws InvalidOperationException. Any other value without a case, such
                // as one cast from an undefined integer, falls to default and throws
                // ArgumentOutOfRangeException, so callers can tell the two apart by exception
                // type.
                case Products.Unknown:
                    throw new InvalidOperationException("Unknown product");
#endregion
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
