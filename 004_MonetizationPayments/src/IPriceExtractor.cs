/*
 * Reads a price by key; the caller supplies a default value.
 */
namespace Monetization.Payments
{
    public interface IPriceExtractor
    {
        double GetValue(string priceKey, double defaultValue);
    }
}
