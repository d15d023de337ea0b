/*
 * Supplies the offers that each pack's sale screen shows. Most packs get a sequence of offers
 * built from a subscription prices provider.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public interface IPackOffersFactory
    {
        IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        /// <summary>
        /// The super sale pack takes no provider and yields one offer, which fits the single-offer
        /// view model its screens use.
        /// </summary>
        IOffer GetSuperSalePackOffer();
    }
}
