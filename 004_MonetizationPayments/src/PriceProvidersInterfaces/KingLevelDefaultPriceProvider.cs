/*
 * Returns a constant unlimited price of 19, ignoring country and any remote settings.
 */
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments.PriceProvidersInterfaces
{
    public class KingLevelDefaultPriceProvider : IUnlimitedPriceProvider
    {
        public double GetUnlimitedPrice()
        {
            return 19;
        }
    }
}
