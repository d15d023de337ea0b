using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// Builds contextual commerce links for the downloader products. A new uri provider is built
    /// from the environment provider on each call.
    /// </summary>
    public class FvdFastSpringContextualCommerceLinkGenerator : ILinkGenerator
    {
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
            // The uri provider is built per call, not per instance, so it reflects the environment
            // provider at the time of each call.
            IUriProvider contextualCommerceUriProvider = new DirectContextualCommerceUriProvider(_environmentProvider);
            var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.Price,
                contextualCommerceUriProvider, GetProductId(paymentInfo.Offer.Product), _country);

            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        private static string GetProductId(Products product)
        {
            // Only downloader products are mapped; any converter product reaches default and
            // throws.
            switch (product)
            {
                //FVD
                #region Deprecated products
                case Products.FvdPremiumPackUnlim:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.FvdPremiumPack1Year:
                    return "dravotovideodownloaderpremiumpack1year";
                // Three sale products share the id "premiumpacksale".
                case Products.FvdPremiumPackSale:
                    return "premiumpacksale";
                case Products.FvdPremiumConversionUnlim:
                    return "premiumconversionunlimited";
                case Products.FvdPremiumConversion1Year:
                    return "premiumconversion1year";
                case Products.FvdPremiumPackSale85:
                    return "premiumpacksale";
                case Products.FvdTotalPackUnlim:
                    return "fvdpremiumpackunlimited";
                case Products.FvdTotalPack:
                    return "fvdpremiumpack";
                case Products.FvdTotalPack1Year:
                    return "fvdpremiumpack1year";
                case Products.FvdTotalPackSale:
                    return "premiumpacksale";
                case Products.FvdRemoveBranding1Month:
                    return "dravotovideodownloaderremovebranding1month";
                case Products.FvdPremiumPack1Month:
                    return "dravotovideodownloaderpremiumpack1month";
                #endregion
                case Products.None:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
