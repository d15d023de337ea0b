namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Unlimited and one-year prices of one pack, with its discount offer.
    /// </summary>
    public interface IPackTwoPricesProviderWithDiscount : IPackTwoPricesProvider, IDiscountPriceProvider
    {
    }
}
