/*
 * Declares one parameterless method that returns a one-year price as double.
 */
namespace Monetization.Payments
{
    public interface IOneYearPriceProvider
    {
        double GetOneYearPrice();
    }
}
