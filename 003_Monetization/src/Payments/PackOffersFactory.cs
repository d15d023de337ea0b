/*
 * Builds the price offers shown for each pack. Prices come from the ISubscriptionPricesProvider
 * passed to each call, and the currency is read once at construction. Each pack method returns
 * three offers in a fixed order: a one-month subscription at the short-period price, a six-month
 * subscription at the long-period price, and an unlimited offer at the unlimited price. The
 * Products value in each offer is what the link generators later map to store ids. A constructor
 * flag picks which of two product sets the remove branding pack uses.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PackOffersFactory : IPackOffersFactory
    {
        /// <summary>
        /// Read once in the constructor, so every offer from this factory carries the same currency
        /// even if the provider would report another one later.
        /// </summary>
        private readonly Currency _currency;
        /// <summary>
        /// Only GetRemoveBrandingPackOffers reads this; the other packs ignore it.
        /// </summary>
        private readonly bool _selviroNewDesignPurchaseWindowRbExperimentEnabled;

        public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider, bool selviroNewDesignPurchaseWindowRbExperimentEnabled)
        {
            _selviroNewDesignPurchaseWindowRbExperimentEnabled = selviroNewDesignPurchaseWindowRbExperimentEnabled; 
            // GetCurrency is called here and nowhere else, so a change of currency needs a new
            // factory.
            _currency = offerCurrencyProvider.GetCurrency();
        }

        /// <summary>
        /// Offer order is fixed, as in every pack method here: index 0 is one month, 1 is six
        /// months and 2 is unlimited.
        /// </summary>
        public IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // GetShortPeriodPrice is paired with WebPackOneMonthSubscription, which the card store maps to a
            // 1-month id.
            var webPack1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.WebPackOneMonthSubscription, PackType.Web, OfferType.SubscriptionMonth, _currency);
            // The long-period price, the six-month product and OfferType.SubscriptionSixMonths go
            // together; changing one without the others makes the offer's period and its product
            // id disagree.
            var webPack6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.WebPackSixMonthsSubscription, PackType.Web, OfferType.SubscriptionSixMonths, _currency);
            // Unlimited entries are built as plain Offer, while the two timed entries are
            // SubscriptionOffer.
            var webPackUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.WebPackUnlimited, PackType.Web, OfferType.Unlimited, _currency);

            return new IOffer[] { webPack1MonthOffer, webPack6MonthsOffer, webPackUnlimOffer };
        }

        /// <summary>
        /// Prices come from whatever provider the caller passes, so the same factory can price each
        /// pack differently by being handed another provider.
        /// </summary>
        public IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {


            // The short and long entries use the new subscription products, while the unlimited
            // one keeps the older GoldPackUnlimited product.
            var goldPack1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.GoldPackOneMonthSubscription, PackType.Gold, OfferType.SubscriptionMonth, _currency);
            var goldPack6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.GoldPackSixMonthsSubscription, PackType.Gold, OfferType.SubscriptionSixMonths, _currency);
            var goldPackUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.GoldPackUnlimited, PackType.Gold, OfferType.Unlimited, _currency);

            return new IOffer[] { goldPack1MonthOffer, goldPack6MonthsOffer, goldPackUnlimOffer };
        }

        /// <summary>
        /// Same three-offer shape as the other packs. The one-year and sale products are not
        /// offered here, though the link generators still map them.
        /// </summary>
        public IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {


            var megaPack1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.MegaPackOneMonthSubscription, PackType.Mega, OfferType.SubscriptionMonth, _currency);
            var megaPack6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.MegaPackSixMonthsSubscription, PackType.Mega, OfferType.SubscriptionSixMonths, _currency);
            var megaPackUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.MegaPackUnlimited, PackType.Mega, OfferType.Unlimited, _currency);

            return new IOffer[] { megaPack1MonthOffer, megaPack6MonthsOffer, megaPackUnlimOffer };
        }

        /// <summary>
        /// The unlimited entry uses Mp3PackUnlimited, not InfinitePackUnlimited, so the card store
        /// resolves it to "videotomp3forever".
        /// </summary>
        public IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // Example: with a provider whose short price is 5, this offer costs 5 and carries
            // Mp3PackOneMonthSubscription, which PayPalLinkGenerator turns into
            // "dravoto-mp3-1-month-sb".
            var conversionToMp31MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.Mp3PackOneMonthSubscription, PackType.Mp3, OfferType.SubscriptionMonth, _currency);
            var conversionToMp36MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.Mp3PackSixMonthsSubscription, PackType.Mp3, OfferType.SubscriptionSixMonths, _currency);
            var conversionToMp3UnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.Mp3PackUnlimited, PackType.Mp3, OfferType.Unlimited, _currency);
            return new IOffer[] { conversionToMp31MonthOffer, conversionToMp36MonthsOffer, conversionToMp3UnlimOffer };
        }

        /// <summary>
        /// Subtitles offers keep the same order and pairing. Their products are mapped by the
        /// PayPal and Selviro generators, but FvdFastSpringContextualCommerceLinkGenerator rejects
        /// them.
        /// </summary>
        public IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var subtitlesPack1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.SubtitlesPackOneMonthSubscription, PackType.Subtitles, OfferType.SubscriptionMonth, _currency);
            var subtitlesPack6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.SubtitlesPackSixMonthsSubscription, PackType.Subtitles, OfferType.SubscriptionSixMonths, _currency);
            var subtitlesPackUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.SubtitlesPackUnlimited, PackType.Subtitles, OfferType.Unlimited, _currency);

            return new IOffer[] { subtitlesPack1MonthOffer, subtitlesPack6MonthsOffer, subtitlesPackUnlimOffer };
        }

        /// <summary>
        /// Same structure again; only the Products and PackType values change from the packs above.
        /// </summary>
        public IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var superSpeedPack1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.SuperSpeedPackOneMonthSubscription, PackType.SuperSpeed, OfferType.SubscriptionMonth, _currency);
            var superSpeedPack6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.SuperSpeedPackSixMonthsSubscription, PackType.SuperSpeed, OfferType.SubscriptionSixMonths, _currency);
            var superSpeedPackUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.SuperSpeedPackUnlimited, PackType.SuperSpeed, OfferType.Unlimited, _currency);

            return new IOffer[] { superSpeedPack1MonthOffer, superSpeedPack6MonthsOffer, superSpeedPackUnlimOffer };
        }

        /// <summary>
        /// True selects the new design products and false the older set. Both sets use the same
        /// three offer types and provider prices, so only the Products value changes, and with it
        /// the store id. For the unlimited entry, SelviroFastSpringLinkGenerator gives
        /// "dravoto-remove-branding-unlimited-new" when the flag is true. PayPalLinkGenerator
        /// returns "dravotogoldpackunlimiteda" either way.
        /// </summary>
        public IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            if (_selviroNewDesignPurchaseWindowRbExperimentEnabled) {
                return GetRemoveBrandingPackOffersForDravotoPPT(subscriptionPricesProvider);
            }
            return GetRemoveBrandingPackOffersForMediaFileConverterPPT(subscriptionPricesProvider, _currency);
        }

        /// <summary>
        /// This variant is static and takes the currency as an argument, while the new design
        /// variant is an instance method reading _currency. Both end up with the factory's
        /// currency.
        /// </summary>
        private static IEnumerable<IOffer> GetRemoveBrandingPackOffersForMediaFileConverterPPT(
            ISubscriptionPricesProvider subscriptionPricesProvider,
            Currency currency)
        {

            var removeBranding1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.RemoveBrandingPackOneMonthSubscription, PackType.RemoveBranding, OfferType.SubscriptionMonth, currency);
            var removeBranding6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.RemoveBrandingPackSixMonthsSubscription, PackType.RemoveBranding, OfferType.SubscriptionSixMonths, currency);
            // The unlimited remove branding offer is tied to the RemoveBrandingPackUnlimited product. The
            // card store therefore charges the "dravotogoldpacktotalunlimited" item for it.
            var removeBrandingUnlimOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.RemoveBrandingPackUnlimited, PackType.RemoveBranding, OfferType.Unlimited, currency);

            return new IOffer[] { removeBranding1MonthOffer, removeBranding6MonthsOffer, removeBrandingUnlimOffer };
        }

        /// <summary>
        /// The new design ids differ per generator: Selviro gives them their own "-new" ids, while
        /// PayPal folds them into the older remove branding ids.
        /// </summary>
        private IEnumerable<IOffer> GetRemoveBrandingPackOffersForDravotoPPT(ISubscriptionPricesProvider subscriptionPricesProvider)
        {

            // The 1-month product is paired with OfferType.SubscriptionMonth, and the 6-month
            // product with SubscriptionSixMonths.
            var removeBranding1MonthOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
                Products.RemoveBrandingPackNewDesignOneMonthSubscription, PackType.RemoveBranding, OfferType.SubscriptionMonth, _currency);
            var removeBranding6MonthsOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
                Products.RemoveBrandingPackNewDesignSixMonthsSubscription, PackType.RemoveBranding, OfferType.SubscriptionSixMonths, _currency);
            var removeBrandingNewUnlimitedPayment = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.RemoveBrandingPackNewDesignUnlimited, PackType.RemoveBranding, OfferType.Unlimited, _currency);

            return new IOffer[] { removeBranding1MonthOffer, removeBranding6MonthsOffer, removeBrandingNewUnlimitedPayment };
        }

        /// <summary>
        /// A single offer, not a list. Its price is the literal 19 rather than a provider value,
        /// its type is Unlimited, and the number stays the same whatever _currency is. Both PayPal
        /// and Selviro map SuperSalePack to "dravotosupersale".
        /// </summary>
        public IOffer GetSuperSalePackOffer()
        {
            return new Offer(19, Products.SuperSalePack, PackType.SuperSale, OfferType.Unlimited, _currency);
        }
    }
}
