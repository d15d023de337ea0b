/*
 * Declares a contract returning a discount price and an integer discount.
 */
namespace Monetization.Payments
{
    public interface IDiscountPriceProvider
    {
        double GetDiscountPrice();
        int GetDiscount();
    }
}
