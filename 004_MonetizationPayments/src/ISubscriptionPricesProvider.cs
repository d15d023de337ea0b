/*
 * Declares getters for short, long and unlimited period prices as doubles.
 */
namespace Monetization.Payments
{
    public interface ISubscriptionPricesProvider
    {
        double GetShortPeriodPrice();
        double GetLongPeriodPrice();
        double GetUnlimitedPeriodPrice();
    }
}
