using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    /// <summary>
    /// Supplies the one-month, six-month and unlimited prices a pack's offers are priced with
    /// (short, long and unlimited period) from the extractor, using the constructor defaults when
    /// settings have no entry.
    /// </summary>
    public class SubscriptionPricesProvider : ISubscriptionPricesProvider
    {
        private readonly double _defaultOneMonthPrice;
        private readonly double _defaultSixMonthsPrice;
        private readonly double _defaultUnlimitedPrice;

        private readonly IPriceExtractor _priceExtractor;
        private const string OneMonthPriceKey = "OneMonth";
        private const string SixMonthsPriceKey = "SixMonths";
        private const string UnlimitedPriceKey = "Unlimited";

        public SubscriptionPricesProvider(IPriceExtractor priceExtractor, double defaultOneMonthPrice, double defaultSixMonthsPrice,
            double defaultUnlimitedPrice)
        {
            _defaultOneMonthPrice = defaultOneMonthPrice;
            _defaultSixMonthsPrice = defaultSixMonthsPrice;
            _defaultUnlimitedPrice = defaultUnlimitedPrice;
            _priceExtractor = priceExtractor;
        }

        public double GetShortPeriodPrice()
        {
            return _priceExtractor.GetValue(OneMonthPriceKey, _defaultOneMonthPrice);
        }

        public double GetLongPeriodPrice()
        {
            return _priceExtractor.GetValue(SixMonthsPriceKey, _defaultSixMonthsPrice);
        }

        public double GetUnlimitedPeriodPrice()
        {
            return _priceExtractor.GetValue(UnlimitedPriceKey, _defaultUnlimitedPrice);
        }
    }
}
