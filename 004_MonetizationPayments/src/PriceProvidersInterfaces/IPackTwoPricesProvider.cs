namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Unlimited and one-year prices of one pack.
    /// </summary>
    public interface IPackTwoPricesProvider : IUnlimitedPriceProvider, IOneYearPriceProvider
    {
    }
}
