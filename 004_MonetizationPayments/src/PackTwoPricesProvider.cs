/*
 * Serves the one-year, unlimited, discount-price and discount values for a pack. Each call asks
 * the injected extractor for a fixed key and falls back to the constructor default. It reads the
 * same four keys as FullFeaturedPricesProvider, without the previous-price pair.
 */
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PackTwoPricesProvider : IPackTwoPricesProviderWithDiscount
    {
        private readonly double _defaultOneYearPrice;
        private readonly double _defaultUnlimitedPrice;
        private readonly double _defaultDiscountPrice;
        private readonly double _defaultDiscount;

        private readonly IPriceExtractor _priceExtractor;
        /// <summary>
        /// Keys are matched exactly against the names inside the pack's entry of the price data.
        /// </summary>
        private const string UnlimitedPriceKey = "Unlimited";
        private const string OneYearPriceKey = "OneYear";
        private const string Discount = "Discount";
        private const string DiscountPrice = "DiscountPrice";

        /// <summary>
        /// The parameter order puts one-year before unlimited, so swapping the arguments silently
        /// swaps the two prices.
        /// </summary>
        public PackTwoPricesProvider(IPriceExtractor priceExtractor, double defaultOneYearPrice, double defaultUnlimitedPrice, 
            double defaultDiscountPrice, double defaultDiscount)
        {
            _defaultOneYearPrice = defaultOneYearPrice;
            _defaultUnlimitedPrice = defaultUnlimitedPrice;
            _defaultDiscountPrice = defaultDiscountPrice;
            _defaultDiscount = defaultDiscount;
            _priceExtractor = priceExtractor;
        }

        public double GetUnlimitedPrice()
        {
            return _priceExtractor.GetValue(UnlimitedPriceKey, _defaultUnlimitedPrice);
        }

        public double GetOneYearPrice()
        {
            return _priceExtractor.GetValue(OneYearPriceKey, _defaultOneYearPrice);
        }

        public double GetDiscountPrice()
        {
            return _priceExtractor.GetValue(DiscountPrice, _defaultDiscountPrice);
        }

        /// <summary>
        /// The discount is truncated to int, so a value of 12.7 comes back as 12.
        /// </summary>
        public int GetDiscount()
        {
            return (int)_priceExtractor.GetValue(Discount, _defaultDiscount);
        }
    }
}
