/*
 * Declares one parameterless method that returns a one-month subscription price.
 */
namespace Monetization.Payments
{
    public interface IOneMonthSubscriptionPriceProvider
    {
        double GetOneMonthSubscriptionPrice();
    }
}
