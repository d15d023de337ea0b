/*
 * Declares getters for previous unlimited and previous one-year prices as doubles.
 */
namespace Monetization.Payments
{
    public interface IPreviousPriceProvider
    {
        double GetPreviousUnlimitedPrice();
        double GetPreviousOneYearPrice();
    }
}
