/*
 * Immutable offer data: price, product, pack, offer type, currency and an optional coupon, all
 * fixed at construction. Currency defaults to USD and the coupon to null.
 */
namespace Monetization.Payments
{
    public class Offer : IOffer
    {
        public double Price { get; }
        public Products Product { get; }
        public PackType Pack { get; }
        public OfferType Type { get; }
        public Currency Currency { get; }
        public string Coupon { get; }

        public Offer(double price, Products product, PackType pack, OfferType type, Currency currency = Currency.Usd, string coupon = null)
        {
            Price = price;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            Coupon = coupon;
        }
    }
}
