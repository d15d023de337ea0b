/*
 * Declares one parameterless method that returns a pack price as double.
 */
namespace Monetization.Payments
{
    public interface ISinglePriceProvider
    {
        double GetPackPrice();
    }
}
