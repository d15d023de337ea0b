using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// Builds contextual commerce checkout links for the video converter packs. Country, analytics
    /// sender and uri provider are fixed per instance.
    /// </summary>
    public class SelviroFastSpringLinkGenerator : ILinkGenerator
    {
        private readonly string _country;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly IUriProvider _contextualCommerceUriProvider;

        public SelviroFastSpringLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IUriProvider contextualCommerceUriProvider)
        {
            _country = country;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _contextualCommerceUriProvider = contextualCommerceUriProvider;
        }

        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // The currency is not passed here, unlike the test-store and PayPal generators. The
            // price goes through as given.
            var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.Price,
                _contextualCommerceUriProvider, GetProductId(paymentInfo.Offer.Product), _country);

            // The session Guid is set before the link is generated, so the link carries this
            // payment session.
            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        /// <summary>
        /// Each case returns the store item id for one product. A product missing here reaches
        /// default and throws, so adding a product to an offer set means adding its id here as
        /// well.
        /// </summary>
        private static string GetProductId(Products product) {
            switch (product)
            {
                #region Deprecated Products
                case Products.MegaPackUnlim:
                    return "dravotovideoconvertermegapackunlimited";
                case Products.MegaPack1Year:
                    return "dravotovideoconvertermegapack1year";
                case Products.WebPackUnlim:
                    return "dravotovideoconverterwebpackunlimited";
                case Products.WebPack1Year:
                    return "dravotovideoconverterwebpack1year";
                case Products.WebPackSale:
                    return "webpacksale";
                case Products.GoldPackUnlim:
                    return "dravotovideoconvertergoldpackunlimited";
                case Products.GoldPack1Year:
                    return "dravotovideoconvertergoldpack1year";
                // The sale and discount products have their own store ids, apart from the
                // unlimited and 1-year ones.
                case Products.GoldPackSale85:
                    return "goldpacksale85";
                case Products.GoldPackUnlim45:
                    return "goldpack2";
                case Products.GoldPack2UnlimSale:
                    return "dravotogoldpacktotalunlimited";
                case Products.GoldPack2Year1Sale:
                    return "dravotogoldpacktotal1year";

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
                case Products.SuperSale :
                    return "dravotosupersale";
                // GoldPack1 and GoldPack2 map to the "-sb" ids, GoldPack3 and GoldPack4 to the
                // plain ones. The same split holds for every pack below.
                case Products.GoldPack1 :
                    return "dravoto-gold-pack-1-month-sb";
                case Products.GoldPack2 :
                    return "dravoto-gold-pack-6-month-sb";
                case Products.GoldPack3 : 
                    return "dravoto-gold-pack-1-month";
                case Products.GoldPack4 :
                    return "dravoto-gold-pack-6-month";
                case Products.SuperSpeedPack1 :
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.SuperSpeedPack2 :
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.SuperSpeedPack3 :
                    return "dravoto-super-speed-pack-1-month";
                case Products.SuperSpeedPack4 :
                    return "dravoto-super-speed-pack-6-month";
                case Products.WebPack1 :
                    return "dravoto-web-pack-1-month-sb";
                case Products.WebPack2 :
                    return "dravoto-web-pack-6-month-sb";
                case Products.WebPack3 :
                    return "dravoto-web-pack-1-month";
                case Products.WebPack4 :
                    return "dravoto-web-pack-6-month";
                case Products.MegaPack1 :
                    return "dravoto-mega-pack-1-month-sb";
                case Products.MegaPack2 :
                    return "dravoto-mega-pack-6-month-sb";
                case Products.MegaPack3 :
                    return "dravoto-mega-pack-1-month";
                case Products.MegaPack4 :
                    return "dravoto-mega-pack-6-month";
                case Products.AudioPack1 :
                    return "dravoto-mp3-1-month-sb";
                case Products.AudioPack2 :
                    return "dravoto-mp3-6-month-sb";
                case Products.AudioPack3 :
                    return "dravoto-mp3-1-month";
                case Products.AudioPack4 :
                    return "dravoto-mp3-6-month";
                case Products.RemoveBranding1 :
                    return "dravoto-remove-branding-1-month-sb";
                case Products.RemoveBranding2 :
                    return "dravoto-remove-branding-6-month-sb";
                case Products.RemoveBranding3 :
                    return "dravoto-remove-branding-1-month";
                case Products.RemoveBranding4:
                    return "dravoto-remove-branding-6-month";
                case Products.SubtitelsPack1 :
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.SubtitelsPack2 :
                    return "dravoto-subtitles-pack-6-month-sb";
                case Products.SubtitelsPack3 :
                    return "dravoto-subtitles-pack-1-month";
                case Products.SubtitelsPack4 :
                    return "dravoto-subtitles-pack-6-month";
                // These three are the ids that PackOffersFactory uses for remove branding when the
                // new-design experiment flag is on.
                case Products.RemoveBranding1New1monthSBCycle :
                    return "dravoto-remove-branding-1-month-sb-new";                
                case Products.RemoveBranding2New6monthSBCycle:
                    return "dravoto-remove-branding-6-month-sb-new";                    
                case Products.RemoveBrandingNewUnlimitedPayment:
                    return "dravoto-remove-branding-unlimited-new";
                #endregion
                // None is rejected apart from other unmapped values, with its own exception type.
                case Products.None:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }
    }
}
