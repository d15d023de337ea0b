/*
 * Supplies the price charged for an unlimited offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IUnlimitedPriceProvider
    {
        double GetUnlimitedPrice();
    }
}
