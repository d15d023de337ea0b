/*
 * Declares one parameterless method that returns a six-month subscription price.
 */
namespace Monetization.Payments
{
    public interface ISixMonthsSubscriptionPriceProvider
    {
        double GetSixMonthsSubscriptionPrice();
    }
}
