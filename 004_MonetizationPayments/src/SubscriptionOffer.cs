/*
 * Immutable subscription offer that accepts only the monthly and six-month types and derives a
 * per-month price from the total. Because of the constructor's type check,
 * GetSubscriptionDurationInMonths can only reach its two cases.
 */
using System;

namespace Monetization.Payments
{
    public class SubscriptionOffer : IOffer
    {
        public SubscriptionOffer(double price, Products product, PackType pack, OfferType type, Currency currency = Currency.Usd, string coupon = null)
        {
            // Any other type throws before any field is set, so no instance ever holds a
            // non-subscription type.
            if (type != OfferType.SubscriptionMonth && type != OfferType.SubscriptionSixMonths) 
                throw new ArgumentException("Only subscription offer types are supported");
            Price = price;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            Coupon = coupon;
        }

        public double Price { get; }

        /// <summary>
        /// The value is computed on each read: a six-month price of 59.94 gives 9.99 per month, and
        /// a monthly price is returned unchanged.
        /// </summary>
        public double PerMonthPrice => Price / GetSubscriptionDurationInMonths();

        public Products Product { get; }
        public PackType Pack { get; }
        public OfferType Type { get; }
        public Currency Currency { get; }

        public string Coupon { get; }

        private int GetSubscriptionDurationInMonths()
        {
            switch (Type)
            {
                case OfferType.SubscriptionMonth:
                    return 1;
                case OfferType.SubscriptionSixMonths:
                    return 6;
                default:
                    throw new ArgumentException("Unsupported offer type");
            }
        }
    }
}
