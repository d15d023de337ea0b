/*
 * Supplies the price charged for a one-month subscription offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IOneMonthSubscriptionPriceProvider
    {
        double GetOneMonthSubscriptionPrice();
    }
}
