/*
 * Supplies a single price for a whole pack.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISinglePriceProvider
    {
        double GetPackPrice();
    }
}
