/*
 * Supplies the offer currency; FastspringUriProvider queries it for each link it builds.
 */
namespace Monetization.Payments
{
    public interface IOfferCurrencyProvider
    {
        Currency GetCurrency();
    }
}
