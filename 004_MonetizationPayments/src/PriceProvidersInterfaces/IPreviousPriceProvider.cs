/*
 * Supplies the previous prices of the unlimited and one-year offers.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IPreviousPriceProvider
    {
        double GetPreviousUnlimitedPrice();

        double GetPreviousOneYearPrice();
    }
}
