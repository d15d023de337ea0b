/*
 * Price layouts: two prices, three prices, or turquoise three prices.
 */
namespace Monetization.ViewModels
{
    public enum OfferPricesViewType
    {
        TwoPrices,
        ThreePrices,
        TurquoiseThreePrices
    }
}
