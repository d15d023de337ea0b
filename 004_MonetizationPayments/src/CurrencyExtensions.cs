/*
 * Maps a Currency to its display sign and ISO code: Euro gets the euro sign and EUR, and every
 * other value falls back to the dollar sign and USD.
 */
namespace Monetization.Payments
{
    public static class CurrencyExtensions
    {
        public static string ToCurrencySign(this Currency currency)
        {
            if (currency == Currency.Euro)
                return "€";
            return "$";
        }

        public static string ToCurrencyCode(this Currency currency)
        {
            if (currency == Currency.Euro)
                return "EUR";
            return "USD";
        }
    }
}
