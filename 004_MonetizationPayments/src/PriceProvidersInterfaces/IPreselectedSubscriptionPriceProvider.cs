namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Unlimited, one-year and discount prices of one pack, with its one-month subscription price.
    /// </summary>
    public interface IPreselectedSubscriptionPriceProvider : IPackTwoPricesProviderWithDiscount, IOneMonthSubscriptionPriceProvider
    {
    }
}
