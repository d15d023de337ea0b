/*
 * Checks price lookup from remote settings JSON, where an entry key may list several countries and
 * all_others is the fallback. Also checks per-month subscription prices and the analytics and
 * display names of packs, offers and currencies.
 */
using System;
using Common.Tools.AutonomousRemoteSettings;
using Monetization.Payments;
using Xunit;

namespace Tests.Payments
{
    public class PricesTests
    {
        /// <summary>
        /// The first entry key lists two countries, and CA matches it even though it is written in
        /// lower case; all_others has only a one-year price.
        /// </summary>
        private const string PricesJson = @"{
            ""US,ca"": { ""gold"": { ""OneYear"": 29.95, ""Unlimited"": 49.95, ""Discount"": 45.9 } },
            ""all_others"": { ""gold"": { ""OneYear"": 19 } }
        }";

        private class RemoteSettings : IAutonomousRemoteSettings
        {
            public string Settings { get; set; }
        }

        [Fact]
        public void PricesComeFromTheCountrysEntryOrAllOthersOrTheDefaults()
        {
            var settings = new RemoteSettings { Settings = PricesJson };
            // The four numbers are the defaults for one year, unlimited, discount price and
            // discount.
            var canada = new PackTwoPricesProvider(new LazyPriceExtractor(settings, "CA", "gold"), 1, 2, 3, 4);
            var france = new PackTwoPricesProvider(new LazyPriceExtractor(settings, "FR", "gold"), 1, 2, 3, 4);
            var otherPack = new PackTwoPricesProvider(new PriceExtractor(PricesJson, "US", "mega"), 1, 2, 3, 4);

            // The discount 45.9 is expected back as 45, with the fraction dropped.
            Assert.Equal((29.95, 49.95, 45), (canada.GetOneYearPrice(), canada.GetUnlimitedPrice(), canada.GetDiscount()));
            // France falls back to all_others for one year, and to the default 2 for unlimited,
            // which that entry lacks.
            Assert.Equal((19, 2), (france.GetOneYearPrice(), france.GetUnlimitedPrice()));
            // No entry has a mega pack, so all four defaults come back.
            Assert.Equal((1, 2, 3, 4), (otherPack.GetOneYearPrice(), otherPack.GetUnlimitedPrice(), otherPack.GetDiscountPrice(), otherPack.GetDiscount()));

            settings.Settings = "";
            // The lazy extractor reads the settings again, so after they change, Canada falls back
            // to its default.
            Assert.Equal(1, canada.GetOneYearPrice());
        }

        [Fact]
        public void SubscriptionOfferSpreadsItsPriceOverItsMonthsAndTakesOnlySubscriptions()
        {
            // 30 spread over six months gives 5 per month.
            Assert.Equal(5, new SubscriptionOffer(30, Products.GoldPackSixMonthsSubscription, PackType.Gold, OfferType.SubscriptionSixMonths).PerMonthPrice);
            Assert.Equal(4.99, new SubscriptionOffer(4.99, Products.GoldPackOneMonthSubscription, PackType.Gold, OfferType.SubscriptionMonth).PerMonthPrice);
            Assert.Throws<ArgumentException>(() => new SubscriptionOffer(30, Products.GoldPackOneYear, PackType.Gold, OfferType.OneYear));
        }

        [Fact]
        public void PacksOffersAndCurrenciesHaveTheirAnalyticsAndDisplayNames()
        {
            Assert.Equal("premium_conversion", PackType.ConversionPremium.ToAnalyticsString());
            Assert.Equal("subscription_six_months", OfferType.SubscriptionSixMonths.ToAnalyticsString());
            Assert.Equal(("€", "EUR", "$", "USD"), (Currency.Euro.ToCurrencySign(), Currency.Euro.ToCurrencyCode(), Currency.Usd.ToCurrencySign(), Currency.Usd.ToCurrencyCode()));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((PackType)99).ToAnalyticsString());
        }
    }
}
