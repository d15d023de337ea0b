/*
 * Supplies subscription prices for short, long and unlimited periods.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISubscriptionPricesProvider
    {
        double GetShortPeriodPrice();

        double GetLongPeriodPrice();

        double GetUnlimitedPeriodPrice();
    }
}
