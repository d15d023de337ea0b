/*
 * Builds a FastSpring contextual commerce link from an offer, using a URI provider, country and
 * analytics sender that are all supplied once at construction. Each call maps the offer's product
 * to a store id and wraps it with the price in a DirectContextualCommercePayment. It then sets the
 * session guid and returns the generated link. The map gives subscription and preselected products
 * separate ids, adds "-new" ids for the new design remove branding products, and leaves the
 * downloader products unmapped, so those throw.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    public class SelviroFastSpringLinkGenerator : ILinkGenerator
    {
        private readonly string _country;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        /// <summary>
        /// The URI provider is injected rather than built per call;
        /// FvdFastSpringContextualCommerceLinkGenerator builds its own from an environment provider
        /// instead.
        /// </summary>
        private readonly IUriProvider _contextualCommerceUriProvider;

        public SelviroFastSpringLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IUriProvider contextualCommerceUriProvider)
        {
            // Nothing is checked here. A null country or provider is stored as given and first
            // reaches DirectContextualCommercePayment on the next GenerateLinkFor.
            _country = country;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _contextualCommerceUriProvider = contextualCommerceUriProvider;
        }

        /// <summary>
        /// The offer's currency is never read here; only the price, the product and the stored
        /// country reach the payment.
        /// </summary>
        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.Price,
                _contextualCommerceUriProvider, GetProductId(paymentInfo.Offer.Product), _country);

            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        /// <summary>
        /// Every product has its own case with no grouping, so a product added to Products needs a
        /// case here, or GenerateLinkFor throws ArgumentOutOfRangeException for it.
        /// </summary>
        private static string GetProductId(Products product) {
            switch (product)
            {
                #region Deprecated Products
                case Products.MegaPackUnlimited:
                    return "dravotovideoconvertermegapackunlimited";
                case Products.MegaPackOneYear:
                    return "dravotovideoconvertermegapack1year";
                case Products.WebPackUnlimited:
                    return "dravotovideoconverterwebpackunlimited";
                case Products.WebPackOneYear:
                    return "dravotovideoconverterwebpack1year";
                case Products.WebPackSale:
                    return "webpacksale";
                case Products.GoldPackUnlimited:
                    return "dravotovideoconvertergoldpackunlimited";
                case Products.GoldPackOneYear:
                    return "dravotovideoconvertergoldpack1year";
                case Products.GoldPackSale:
                    return "goldpacksale85";
                // SelviroKingLevel maps to "goldpack2", unlike the "kinglevel" id in the PayPal
                // map.
                case Products.SelviroKingLevel:
                    return "goldpack2";
                // Remove branding unlimited and one-year use "goldpacktotal" ids, while PayPal
                // uses "a"-suffixed "goldpack" ids for the same products.
                case Products.RemoveBrandingPackUnlimited:
                    return "dravotogoldpacktotalunlimited";
                case Products.RemoveBrandingPackOneYear:
                    return "dravotogoldpacktotal1year";

                case Products.RemoveBrandingPackSale:
                    return "removebrandingsale85";
                // Subtitles unlimited, one-year and sale ids are the same as in the PayPal map.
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
                case Products.Mp3PackUnlimited:
                    return "videotomp3forever";
                case Products.Mp3PackOneYear:
                    return "videotomp31year";
                case Products.Mp3PackSale:
                    return "conversiontomp3sale85";
                // SuperSalePack is the product of PackOffersFactory.GetSuperSalePackOffer, so that
                // offer's link resolves here.
                case Products.SuperSalePack :
                    return "dravotosupersale";
                // The subscription products map to the "-sb" ids, the preselected ones to the
                // plain ones. The same split holds for every pack below.
                case Products.GoldPackOneMonthSubscription :
                    return "dravoto-gold-pack-1-month-sb";
                case Products.GoldPackSixMonthsSubscription :
                    return "dravoto-gold-pack-6-month-sb";
                case Products.GoldPackOneMonthPreselected : 
                    return "dravoto-gold-pack-1-month";
                case Products.GoldPackSixMonthsPreselected :
                    return "dravoto-gold-pack-6-month";
                case Products.SuperSpeedPackOneMonthSubscription :
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.SuperSpeedPackSixMonthsSubscription :
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.SuperSpeedPackOneMonthPreselected :
                    return "dravoto-super-speed-pack-1-month";
                case Products.SuperSpeedPackSixMonthsPreselected :
                    return "dravoto-super-speed-pack-6-month";
                case Products.WebPackOneMonthSubscription :
                    return "dravoto-web-pack-1-month-sb";
                case Products.WebPackSixMonthsSubscription :
                    return "dravoto-web-pack-6-month-sb";
                case Products.WebPackOneMonthPreselected :
                    return "dravoto-web-pack-1-month";
                case Products.WebPackSixMonthsPreselected :
                    return "dravoto-web-pack-6-month";
                case Products.MegaPackOneMonthSubscription :
                    return "dravoto-mega-pack-1-month-sb";
                // Here the six-month mega id ends in "6-month-sb", the same pattern the other
                // packs use.
                case Products.MegaPackSixMonthsSubscription :
                    return "dravoto-mega-pack-6-month-sb";
                case Products.MegaPackOneMonthPreselected :
                    return "dravoto-mega-pack-1-month";
                case Products.MegaPackSixMonthsPreselected :
                    return "dravoto-mega-pack-6-month";
                case Products.Mp3PackOneMonthSubscription :
                    return "dravoto-mp3-1-month-sb";
                case Products.Mp3PackSixMonthsSubscription :
                    return "dravoto-mp3-6-month-sb";
                case Products.Mp3PackOneMonthPreselected :
                    return "dravoto-mp3-1-month";
                case Products.Mp3PackSixMonthsPreselected :
                    return "dravoto-mp3-6-month";
                // Example: with the experiment flag off, PackOffersFactory's short remove branding
                // offer is RemoveBrandingPackOneMonthSubscription, which resolves to
                // "dravoto-remove-branding-1-month-sb".
                case Products.RemoveBrandingPackOneMonthSubscription :
                    return "dravoto-remove-branding-1-month-sb";
                case Products.RemoveBrandingPackSixMonthsSubscription :
                    return "dravoto-remove-branding-6-month-sb";
                case Products.RemoveBrandingPackOneMonthPreselected :
                    return "dravoto-remove-branding-1-month";
                case Products.RemoveBrandingPackSixMonthsPreselected:
                    return "dravoto-remove-branding-6-month";
                case Products.SubtitlesPackOneMonthSubscription :
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.SubtitlesPackSixMonthsSubscription :
                    return "dravoto-subtitles-pack-6-month-sb";
                case Products.SubtitlesPackOneMonthPreselected :
                    return "dravoto-subtitles-pack-1-month";
                case Products.SubtitlesPackSixMonthsPreselected :
                    return "dravoto-subtitles-pack-6-month";
                // The new design products get their own "-new" ids here. With the experiment flag
                // on, the one-month remove branding offer resolves to
                // "dravoto-remove-branding-1-month-sb-new" instead of the id in the example above,
                // while PayPal returns one id for both.
                case Products.RemoveBrandingPackNewDesignOneMonthSubscription :
                    return "dravoto-remove-branding-1-month-sb-new";                
                case Products.RemoveBrandingPackNewDesignSixMonthsSubscription:
                    return "dravoto-remove-branding-6-month-sb-new";                    
                // The new design unlimited id follows the "-new" suffix of the two new design
                // subscription ids.
                case Products.RemoveBrandingPackNewDesignUnlimited:
                    return "dravoto-remove-branding-unlimited-new";
                #endregion
                // Unknown is rejected apart from other unmapped values, with its own exception type.
                case Products.Unknown:
                    throw new InvalidOperationException("Unknown product");
                // The downloader products, the InfinitePack products and any Products value
                // without a case here all land in this branch.
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }
    }
}
