/*
 * Serves six pack prices. Each is looked up in the injected price extractor under a fixed key, and
 * a constructor-supplied default is passed along for when the extractor finds nothing. Nothing is
 * cached: every getter asks the extractor again, so results follow whatever data it reads at that
 * moment.
 */
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class FullFeaturedPricesProvider : IPackTwoPricesProviderWithDiscountAndPrevious
    {
        /// <summary>
        /// These are the fallbacks handed to the extractor; the getters below pair each one with
        /// its key.
        /// </summary>
        private readonly double _defaultOneYearPrice;
        private readonly double _defaultUnlimitedPrice;
        private readonly double _defaultDiscountPrice;
        private readonly double _defaultDiscount;
        private readonly double _defaultPreviousUnlimitedPrice;
        private readonly double _defaultPreviousOneYearPrice;

        private readonly IPriceExtractor _priceExtractor;
        /// <summary>
        /// The extractor looks these keys up inside the pack's entry, so they must match the names
        /// in the price data exactly, including case.
        /// </summary>
        private const string UnlimitedPriceKey = "Unlimited";
        private const string OneYearPriceKey = "OneYear";
        private const string Discount = "Discount";
        private const string DiscountPrice = "DiscountPrice";
        private const string PreviousUnlimitedPrice = "PreviousUnlimitedPrice";
        private const string PreviousOneYearPrice = "PreviousOneYearPrice";

        public FullFeaturedPricesProvider(
            IPriceExtractor priceExtractor,
            double defaultOneYearPrice,
            double defaultUnlimitedPrice,
            double defaultDiscountPrice,
            double defaultDiscount,
            double defaultPreviousUnlimitedPrice,
            double defaultPreviousOneYearPrice)
        {
            _priceExtractor = priceExtractor;
            _defaultOneYearPrice = defaultOneYearPrice;
            _defaultUnlimitedPrice = defaultUnlimitedPrice;
            _defaultDiscountPrice = defaultDiscountPrice;
            _defaultDiscount = defaultDiscount;
            _defaultPreviousUnlimitedPrice = defaultPreviousUnlimitedPrice;
            _defaultPreviousOneYearPrice = defaultPreviousOneYearPrice;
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
        /// The discount is cast to int, which truncates toward zero: a configured 15.9 yields 15
        /// and -2.5 yields -2.
        /// </summary>
        public int GetDiscount()
        {
            return (int) _priceExtractor.GetValue(Discount, _defaultDiscount);
        }

        /// <summary>
        /// The previous prices read their own keys with their own defaults; nothing in this class
        /// ties them to the current prices.
        /// </summary>
        public double GetPreviousUnlimitedPrice()
        {
            return _priceExtractor.GetValue(PreviousUnlimitedPrice, _defaultPreviousUnlimitedPrice);
        }

        public double GetPreviousOneYearPrice()
        {
            return _priceExtractor.GetValue(PreviousOneYearPrice, _defaultPreviousOneYearPrice);
        }
    }
}
