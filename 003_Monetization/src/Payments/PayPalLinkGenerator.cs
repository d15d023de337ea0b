/*
 * Produces a PayPal payment link for an offer. The product is mapped to a PayPal item id, which
 * goes to ServerSuppliedPayPalPayment together with the price, the currency code, the application
 * culture and the session guid. The payment also receives the environment provider, analytics and
 * the HTTP client. On every call, a default PayPal URI, replaceable through the constructor,
 * becomes the payment's URI provider. Grouped cases let subscription and preselected products
 * share ids.
 */
using System;
using System.Net.Http;
using Analytics;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Newtonsoft.Json.Linq;

namespace Monetization.Payments
{
    public class PayPalLinkGenerator : ILinkGenerator
    {
        /// <summary>
        /// defaultPaypalLink replaces the built-in URI only when it has non-whitespace text; null,
        /// empty or blank keeps the field initializer's value.
        /// </summary>
        public PayPalLinkGenerator(IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string applicationCulture,
            string defaultPaypalLink = null)
        {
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
            // The URI string is parsed on every call, so an invalid default link shows up as a
            // UriFormatException from GenerateLinkFor, not from the constructor.
            var payPalUriProvider = new DefaultUriProvider(new Uri(_paypalDefaultUriString));
            // Unlike the contextual commerce generators, no country is passed; culture and the
            // offer's currency code go in instead.
            var processor = new ServerSuppliedPayPalPayment(GetProductId(paymentInfo.Offer.Product), paymentInfo.Offer.Price, _applicationCulture, null, _environmentProvider,
                _analytics, _httpClient, paymentInfo.Offer.Currency.ToCurrencyCode(), payPalUriProvider);

            // The session guid is set on the processor before GenerateLink is called.
            processor.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);

            return processor.GenerateLink();
        }

        /// <summary>
        /// Grouped cases give a subscription and its preselected twin one id, so both charge the
        /// same item. SelviroFastSpringLinkGenerator instead gives preselected products ids without
        /// "-sb".
        /// </summary>
        private static string GetProductId(Products product)
        {
            switch (product)
            {
                // These InfinitePack ids have no "ppt" suffix, unlike the ones
                // FacFastspringWithPaypalLinkGenerator returns for the same products.
                case Products.InfinitePackUnlimited:
                    return "dravotoaudioconverterinfinitepackunlimited";
                case Products.InfinitePackOneYear:
                    return "dravotoaudioconverterinfinitepack1year";
                case Products.MegaPackUnlimited:
                    return "dravotovideoconvertermegapackunlimited";
                case Products.MegaPackOneYear:
                    return "dravotovideoconvertermegapack1year";
                case Products.WebPackOneYear:
                    return "dravotovideoconverterwebpack1year";
                case Products.WebPackUnlimited:
                    return "dravotovideoconverterwebpackunlimited";
                case Products.WebPackSale:
                    return "webpacksale";
                case Products.GoldPackUnlimited:
                    return "dravotovideoconvertergoldpackunlimited";
                case Products.GoldPackOneYear:
                    return "dravotovideoconvertergoldpack1year";
                case Products.GoldPackSale:
                    return "goldpacksale85";
                // SelviroKingLevel maps to "kinglevel" here but to "goldpack2" in
                // SelviroFastSpringLinkGenerator.
                case Products.SelviroKingLevel:
                    return "kinglevel";
                // RemoveBrandingPackNewDesignUnlimited shares its id with RemoveBrandingPackUnlimited.
                case Products.RemoveBrandingPackUnlimited:
                case Products.RemoveBrandingPackNewDesignUnlimited:
                    return "dravotogoldpackunlimiteda";
                // One-year remove branding uses the "a"-suffixed id, like the unlimited one above,
                // not the "total" ids of the Selviro map.
                case Products.RemoveBrandingPackOneYear:
                    return "dravotogoldpack1yeara";
                case Products.RemoveBrandingPackSale:
                    return "removebrandingsale85";
                // The subscription one-year id drops "pack" ("subtitle1year"), while the unlimited
                // id keeps it.
                case Products.SubtitlesPackUnlimited:
                    return "dravotovideoconvertersubtitlepackunlimited";
                case Products.SubtitlesPackOneYear:
                    return "dravotovideoconvertersubtitle1year";
                case Products.SubtitlesPackSale:
                    return "subtitlespacksale85";
                case Products.SuperSpeedPackUnlimited:
                    return "superspeedpackunlimited";
                case Products.SuperSpeedPackOneYear:
                    return "superspeedpack1year";
                case Products.SuperSpeedPackSale:
                    return "superspeedpacksale45";
                // Mp3PackUnlimited yields the same id as in SelviroFastSpringLinkGenerator.
                case Products.Mp3PackUnlimited:
                    return "videotomp3forever";
                case Products.Mp3PackOneYear:
                    return "videotomp31year";
                case Products.Mp3PackSale:
                    return "conversiontomp3sale85";

                //FVD

                case Products.PremiumUnlimited:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.PremiumOneYear:
                    return "dravotovideodownloaderpremiumpack1year";
                // PremiumSale, ConversionPremiumSale and FvdTotalPackSale all resolve to
                // "premiumpacksale" here, so those checkouts share one item.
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
                case Products.FvdTotalPackOneYear:
                    return "fvdpremiumpack1year";
                case Products.FvdTotalPack:
                    return "fvdpremiumpack";
                case Products.FvdTotalPackSale: 
                    return "premiumpacksale";
                // The two one-month downloader subscriptions use ids that differ from
                // FvdFastSpringContextualCommerceLinkGenerator's for the same products.
                case Products.FvdRemoveBrandingSubscriptionMonth:
                    return "dravotoremovebrandingsubscriptionfor1month";
                case Products.FvdPremiumPackSubscriptionMonth:
                    return "dravotopremiumpacksubscriptionfor1month";

                //New Subscription model:
                case Products.GoldPackOneMonthSubscription: case Products.GoldPackOneMonthPreselected:
                    return "dravoto-gold-pack-1-month-sb";
                case Products.GoldPackSixMonthsSubscription: case Products.GoldPackSixMonthsPreselected:
                    return "dravoto-gold-pack-6-month-sb";
                case Products.SuperSpeedPackOneMonthSubscription: case Products.SuperSpeedPackOneMonthPreselected:
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.SuperSpeedPackSixMonthsSubscription: case Products.SuperSpeedPackSixMonthsPreselected:
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.WebPackOneMonthSubscription: case Products.WebPackOneMonthPreselected:
                    return "dravoto-web-pack-1-month-sb";
                case Products.WebPackSixMonthsSubscription: case Products.WebPackSixMonthsPreselected:
                    return "dravoto-web-pack-6-month-sb";
                case Products.MegaPackOneMonthSubscription: case Products.MegaPackOneMonthPreselected:
                    return "dravoto-mega-pack-1-month-sb";
                // This id ends in "6-months-sb", unlike the "6-month-sb" id the card store uses
                // for MegaPackSixMonthsSubscription.
                case Products.MegaPackSixMonthsSubscription: case Products.MegaPackSixMonthsPreselected:
                    return "dravoto-mega-pack-6-months-sb";
                case Products.Mp3PackOneMonthSubscription: case Products.Mp3PackOneMonthPreselected:
                    return "dravoto-mp3-1-month-sb";
                case Products.Mp3PackSixMonthsSubscription: case Products.Mp3PackSixMonthsPreselected:
                    return "dravoto-mp3-6-month-sb";
                // Three products share this id, including the new design one-month subscription
                // that PackOffersFactory creates when its experiment flag is set.
                case Products.RemoveBrandingPackOneMonthSubscription: case Products.RemoveBrandingPackOneMonthPreselected: case Products.RemoveBrandingPackNewDesignOneMonthSubscription: 
                    return "dravoto-remove-branding-1-month-sb";
                case Products.RemoveBrandingPackSixMonthsSubscription: case Products.RemoveBrandingPackSixMonthsPreselected:
                case Products.RemoveBrandingPackNewDesignSixMonthsSubscription:
                    return "dravoto-remove-branding-6-month-sb";
                case Products.SubtitlesPackOneMonthSubscription: case Products.SubtitlesPackOneMonthPreselected:
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.SubtitlesPackSixMonthsSubscription: case Products.SubtitlesPackSixMonthsPreselected:
                    return "dravoto-subtitles-pack-6-month-sb";
                // SuperSalePack's id matches the one SelviroFastSpringLinkGenerator returns.
                case Products.SuperSalePack:
                    return "dravotosupersale";
                // Unknown throws InvalidOperationException; any value without a case throws
                // ArgumentOutOfRangeException.
                case Products.Unknown:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }

        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// The HttpClient is held here and passed to each payment; this class never disposes it.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly string _applicationCulture;
        /// <summary>
        /// The field initializer runs before the constructor body, which overwrites this value only
        /// for a non-blank defaultPaypalLink.
        /// </summary>
        private readonly string _paypalDefaultUriString = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=sales%40shop.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=99&lc=US&no_shipping=1&currency_code=USD";
    }
}
