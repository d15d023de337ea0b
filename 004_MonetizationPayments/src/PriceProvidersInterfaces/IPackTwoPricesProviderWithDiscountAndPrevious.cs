namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Unlimited, one-year and discount prices of one pack, with the earlier prices shown beside
    /// them.
    /// </summary>
    public interface IPackTwoPricesProviderWithDiscountAndPrevious : IPackTwoPricesProviderWithDiscount, IPreviousPriceProvider
    {
    }
}
