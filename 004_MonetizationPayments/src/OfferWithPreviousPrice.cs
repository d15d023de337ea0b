/*
 * Immutable offer that carries a previous price alongside the current one, with the same fields
 * and defaults as Offer: USD currency and no coupon unless given. Nothing relates the two prices;
 * the constructor stores whatever it receives.
 */
namespace Monetization.Payments
{
    public class OfferWithPreviousPrice : IOfferWithPreviousPrice
    {
        public double Price { get; }
        public double PreviousPrice { get; }
        public Products Product { get; }
        public PackType Pack { get; }
        public OfferType Type { get; }
        public Currency Currency { get; }

        public string Coupon { get; }

        public OfferWithPreviousPrice(double price, double previousPrice, Products product, PackType pack, OfferType type, Currency currency = Currency.Usd, string coupon = null)
        {
            Price = price;
            PreviousPrice = previousPrice;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            Coupon = coupon;
        }
    }
}
