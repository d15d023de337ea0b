/*
 * Turns an offer into a FastSpring contextual commerce link. Each call builds a URI provider from
 * the environment provider and wraps the price, the mapped product id and the stored country in a
 * DirectContextualCommercePayment. It then attaches the session guid and returns the generated
 * link. The product map covers only the older downloader products, so the current pack and
 * subscription products throw.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    public class FvdFastSpringContextualCommerceLinkGenerator : ILinkGenerator
    {
        /// <summary>
        /// Country is fixed for the generator's lifetime and goes into every payment it builds.
        /// </summary>
        private readonly string _country;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly IEnvironmentProvider _environmentProvider;

        public FvdFastSpringContextualCommerceLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider)
        {
            _country = country;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _environmentProvider = environmentProvider;
        }

        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // The URI provider is created anew on each call rather than held in a field, unlike
            // SelviroFastSpringLinkGenerator, which receives one in its constructor.
            IUriProvider contextualCommerceUriProvider = new DirectContextualCommerceUriProvider(_environmentProvider);
            var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.Price,
                contextualCommerceUriProvider, GetProductId(paymentInfo.Offer.Product), _country);

            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        /// <summary>
        /// Several products share an id: PremiumSale, ConversionPremiumSale and FvdTotalPackSale
        /// all return "premiumpacksale". The two one-month subscriptions get ids that differ from
        /// the ones PayPalLinkGenerator returns for the same products.
        /// </summary>
        private static string GetProductId(Products product)
        {
            switch (product)
            {
                //FVD
                #region Deprecated products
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
                case Products.ConversionPremiumUnlimited:
                    return "premiumconversionunlimited";
                case Products.ConversionPremiumOneYear:
                    return "premiumconversion1year";
                case Products.ConversionPremiumSale:
                    return "premiumpacksale";
                case Products.FvdTotalPackUnlimited:
                    return "fvdpremiumpackunlimited";
                case Products.FvdTotalPack:
                    return "fvdpremiumpack";
                case Products.FvdTotalPackOneYear:
                    return "fvdpremiumpack1year";
                case Products.FvdTotalPackSale:
                    return "premiumpacksale";
                case Products.FvdRemoveBrandingSubscriptionMonth:
                    return "dravotovideodownloaderremovebranding1month";
                case Products.FvdPremiumPackSubscriptionMonth:
                    return "dravotovideodownloaderpremiumpack1month";
                #endregion
                // Unknown gets InvalidOperationException. Any product not listed, including every
                // pack subscription from PackOffersFactory, gets ArgumentOutOfRangeException.
                case Products.Unknown:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
