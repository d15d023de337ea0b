/*
 * Declares getters for a price with and without a discount.
 */
namespace Monetization.Payments
{
    public interface ISingleDiscountPriceProvider
    {
        double GetPriceWithDiscount();
        double GetPriceWithoutDiscount();
    }
}
