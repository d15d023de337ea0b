using System;
using System.Net.Http;
using Analytics;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Newtonsoft.Json.Linq;

namespace Monetization.Payments
{
    /// <summary>
    /// Builds a PayPal link for a product, using the default PayPal uri unless a non-blank link is
    /// given.
    /// </summary>
    public class PayPalLinkGenerator : ILinkGenerator
    {
        public PayPalLinkGenerator(IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string applicationCulture,
            string defaultPaypalLink = null)
        {
            // A null, empty or whitespace link keeps the built-in default uri.
            if (!string.IsNullOrWhiteSpace(defaultPaypalLink))
            {
                _paypalDefaultUriString = defaultPaypalLink;
            }
            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _applicationCulture = applicationCulture;
        }

        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // The Uri is parsed on every call, so an invalid defaultPaypalLink throws here and not
            // in the constructor.
            var payPalUriProvider = new DefaultUriProvider(new Uri(_paypalDefaultUriString));
            var processor = new ServerSuppliedPayPalPayment(GetProductId(paymentInfo.Offer.Product), paymentInfo.Offer.Price, _applicationCulture, null, _environmentProvider,
                _analytics, _httpClient, paymentInfo.Offer.Currency.ToCurrencyCode(), payPalUriProvider);

            processor.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);

            return processor.GenerateLink();
        }

        private static string GetProductId(Products product)
        {
            switch (product)
            {
                case Products.AudioPackUnlim:
                    return "dravotoaudioconverterinfinitepackunlimited";
                case Products.AudioPack1Year:
                    return "dravotoaudioconverterinfinitepack1year";
                case Products.MegaPackUnlim:
                    return "dravotovideoconvertermegapackunlimited";
                case Products.MegaPack1Year:
                    return "dravotovideoconvertermegapack1year";
                case Products.WebPack1Year:
                    return "dravotovideoconverterwebpack1year";
                case Products.WebPackUnlim:
                    return "dravotovideoconverterwebpackunlimited";
                case Products.WebPackSale:
                    return "webpacksale";
                case Products.GoldPackUnlim:
                    return "dravotovideoconvertergoldpackunlimited";
                case Products.GoldPack1Year:
                    return "dravotovideoconvertergoldpack1year";
                case Products.GoldPackSale85:
                    return "goldpacksale85";
                case Products.GoldPackUnlim45:
                    return "kinglevel";
                // RemoveBrandingNewUnlimitedPayment shares its id with GoldPack2UnlimSale.
                case Products.GoldPack2UnlimSale:
                case Products.RemoveBrandingNewUnlimitedPayment:
                    return "dravotogoldpackunlimiteda";
                case Products.GoldPack2Year1Sale:
                    return "dravotogoldpack1yeara";
                case Products.RemoveBrandingSale85:
                    return "removebrandingsale85";
                case Products.SubtitlePackUnlim:
                    return "dravotovideoconvertersubtitlepackunlimited";
                case Products.SubtitlePack1Year:
                    return "dravotovideoconvertersubtitle1year";
                case Products.SubtitlePackSale85:
                    return "subtitlespacksale85";
                case Products.SuperSpeedPackUnlim:
                    return "superspeedpackunlimited";
                case Products.SuperSpeedPack1Year:
                    return "superspeedpack1year";
                case Products.SuperSpeedPackSale45:
                    return "superspeedpacksale45";
                case Products.ConversionToMp3Unlim:
                    return "videotomp3forever";
                case Products.ConversionToMp31Year:
                    return "videotomp31year";
                case Products.ConversionToMp3Sale85:
                    return "conversiontomp3sale85";

                //FVD

                case Products.FvdPremiumPackUnlim:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.FvdPremiumPack1Year:
                    return "dravotovideodownloaderpremiumpack1year";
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
                case Products.FvdTotalPack1Year:
                    return "fvdpremiumpack1year";
                case Products.FvdTotalPack:
                    return "fvdpremiumpack";
                case Products.FvdTotalPackSale: 
                    return "premiumpacksale";
                case Products.FvdRemoveBranding1Month:
                    return "dravotoremovebrandingsubscriptionfor1month";
                case Products.FvdPremiumPack1Month:
                    return "dravotopremiumpacksubscriptionfor1month";

                //New Subscription model:
                case Products.GoldPack1: case Products.GoldPack3:
                    return "dravoto-gold-pack-1-month-sb";
                case Products.GoldPack2: case Products.GoldPack4:
                    return "dravoto-gold-pack-6-month-sb";
                case Products.SuperSpeedPack1: case Products.SuperSpeedPack3:
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.SuperSpeedPack2: case Products.SuperSpeedPack4:
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.WebPack1: case Products.WebPack3:
                    return "dravoto-web-pack-1-month-sb";
                case Products.WebPack2: case Products.WebPack4:
                    return "dravoto-web-pack-6-month-sb";
                case Products.MegaPack1: case Products.MegaPack3:
                    return "dravoto-mega-pack-1-month-sb";
                // This id ends in "6-months-sb", unlike the "6-month-sb" id the card store uses
                // for MegaPack2.
                case Products.MegaPack2: case Products.MegaPack4:
                    return "dravoto-mega-pack-6-months-sb";
                case Products.AudioPack1: case Products.AudioPack3:
                    return "dravoto-mp3-1-month-sb";
                case Products.AudioPack2: case Products.AudioPack4:
                    return "dravoto-mp3-6-month-sb";
                // The new remove branding cycle products fall back to the older subscription ids
                // here. On the card store they have "-new" ids of their own.
                case Products.RemoveBranding1: case Products.RemoveBranding3: case Products.RemoveBranding1New1monthSBCycle: 
                    return "dravoto-remove-branding-1-month-sb";
                case Products.RemoveBranding2: case Products.RemoveBranding4:
                case Products.RemoveBranding2New6monthSBCycle:
                    return "dravoto-remove-branding-6-month-sb";
                case Products.SubtitelsPack1: case Products.SubtitelsPack3:
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.SubtitelsPack2: case Products.SubtitelsPack4:
                    return "dravoto-subtitles-pack-6-month-sb";
                case Products.SuperSale:
                    return "dravotosupersale";
                case Products.None:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }

        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly string _applicationCulture;
        private readonly string _paypalDefaultUriString = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=sales%40shop.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=99&lc=US&no_shipping=1&currency_code=USD";
    }
}
