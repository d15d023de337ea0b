/*
 * Supplies one price both with and without its discount applied.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISingleDiscountPriceProvider
    {
        double GetPriceWithDiscount();

        double GetPriceWithoutDiscount();
    }
}
