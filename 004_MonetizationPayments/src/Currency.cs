/*
 * Currencies an offer can carry; FastspringUriProvider treats only Euro specially.
 */
namespace Monetization.Payments
{
    public enum Currency
    {
        Usd,
        Euro,
        Unknown
    }
}
