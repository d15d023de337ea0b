/*
 * Supplies the price charged for a one-year offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IOneYearPriceProvider
    {
        double GetOneYearPrice();
    }
}
