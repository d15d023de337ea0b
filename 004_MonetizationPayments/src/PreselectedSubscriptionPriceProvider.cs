/*
 * Serves subscription prices for one country and pack. The constructor builds a PriceExtractor
 * once from the prices JSON. Each getter passes a fixed key and its own constructor-supplied
 * default to that extractor's GetValue. The readonly fields are the only state, so after
 * construction the getters can be called in any order. GetDiscount reads the value as a double and
 * casts it to int.
 */
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PreselectedSubscriptionPriceProvider : IPreselectedSubscriptionPriceProvider, IPackTwoPricesProviderWithDiscount, IPackTwoPricesProvider, IUnlimitedPriceProvider, IOneYearPriceProvider, IDiscountPriceProvider, IOneMonthSubscriptionPriceProvider
    {
        private readonly double _defaultOneYearPrice;
        private readonly double _defaultUnlimitedPrice;
        private readonly double _defaultDiscountPrice;
        private readonly double _defaultDiscount;
        private readonly double _defaultOneMonthPrice;
        private readonly PriceExtractor _priceExtractor;

        /// <summary>
        /// These are the lookup keys passed to GetValue, and each getter uses exactly one of them.
        /// </summary>
        private const string UnlimitedPriceKey = "Unlimited";
        private const string OneMonthPriceKey = "OneMonth";
        private const string OneYearPriceKey = "OneYear";
        private const string Discount = "Discount";
        private const string DiscountPrice = "DiscountPrice";

        public PreselectedSubscriptionPriceProvider(string pricesJson, string country, string packName, double defaultOneYearPrice, double defaultUnlimitedPrice, double defaultDiscountPrice, double defaultDiscount, double defaultOneMonthPrice)
        {
            _defaultOneYearPrice = defaultOneYearPrice;
            _defaultUnlimitedPrice = defaultUnlimitedPrice;
            _defaultDiscountPrice = defaultDiscountPrice;
            _defaultDiscount = defaultDiscount;
            _defaultOneMonthPrice = defaultOneMonthPrice;

            // Every getter reuses this single extractor, so the JSON, country and pack are fixed
            // for the object's life.
            _priceExtractor = new PriceExtractor(pricesJson, country, packName);
        }

        public double GetUnlimitedPrice()
        {
            return _priceExtractor.GetValue(UnlimitedPriceKey, _defaultUnlimitedPrice);
        }


        public double GetOneMonthSubscriptionPrice()
        {
            return _priceExtractor.GetValue(OneMonthPriceKey, _defaultOneMonthPrice);
        }

        public double GetOneYearPrice()
        {
            return _priceExtractor.GetValue(OneYearPriceKey, _defaultOneYearPrice);
        }

        public double GetDiscountPrice()
        {
            return _priceExtractor.GetValue(DiscountPrice, _defaultDiscountPrice);
        }

        public int GetDiscount()
        {
            // The int cast truncates toward zero, so a value of 25.9 returns 25 and a value of
            // -3.7 returns -3.
            return (int) _priceExtractor.GetValue(Discount, _defaultDiscount);
        }
    }
}
