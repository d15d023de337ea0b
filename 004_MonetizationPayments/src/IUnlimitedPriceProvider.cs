/*
 * Declares one parameterless method that returns an unlimited price as double.
 */
namespace Monetization.Payments
{
    public interface IUnlimitedPriceProvider
    {
        double GetUnlimitedPrice();
    }

}
