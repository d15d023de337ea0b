/*
 * Supplies the price charged for a six-month subscription offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISixMonthsSubscriptionPriceProvider
    {
        double GetSixMonthsSubscriptionPrice();
    }
}
