using Monetization.Payments;

namespace Example
{
    /// <summary>
    /// The host's offer currency: this host sells in dollars.
    /// </summary>
    public class DollarOffers : IOfferCurrencyProvider
    {
        public Currency GetCurrency()
        {
            return Currency.Usd;
        }
    }
}
