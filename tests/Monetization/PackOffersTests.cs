/*
 * Builds the offers of every pack type from one prices provider. It checks their order, prices,
 * pack, currency and distinct products, plus the fixed super-sale offer.
 */
using System.Linq;
using Monetization.Payments;
using Xunit;

namespace Tests.Monetization
{
    public class PackOffersTests
    {
        [Fact]
        public void EachPackHasMonthSixMonthsAndUnlimitedOffersAtTheProvidersPricesInOneCurrency()
        {
            // No settings JSON is given, so the assertions expect the three defaults (4.99, 24.99
            // and 49.99) as the month, six-month and unlimited prices.
            var prices = new SubscriptionPricesProvider(new PriceExtractor(null, "DE", "gold"), 4.99, 24.99, 49.99);
            var factory = new PackOffersFactory(new EuroCurrency(), false);
            // The remove branding pack appears twice, once from a factory built with true; after
            // the loop, that factory's unlimited product must differ from the other one.
            var packs = new[]
            {
                (PackType.Web, factory.GetWebPackOffers(prices)), (PackType.Gold, factory.GetGoldPackOffers(prices)),
                (PackType.Mega, factory.GetMegaPackOffers(prices)), (PackType.Mp3, factory.GetMp3PackOffers(prices)),
                (PackType.Subtitles, factory.GetSubtitlesPackOffers(prices)), (PackType.SuperSpeed, factory.GetSuperSpeedPackOffers(prices)),
                (PackType.RemoveBranding, factory.GetRemoveBrandingPackOffers(prices)),
                (PackType.RemoveBranding, new PackOffersFactory(new EuroCurrency(), true).GetRemoveBrandingPackOffers(prices)),
            };

            foreach (var (pack, offers) in packs)
            {
                Assert.Equal(new[] { OfferType.SubscriptionMonth, OfferType.SubscriptionSixMonths, OfferType.Unlimited }, offers.Select(o => o.Type));
                Assert.Equal(new[] { 4.99, 24.99, 49.99 }, offers.Select(o => o.Price));
                Assert.All(offers, o => Assert.Equal((pack, Currency.Euro), (o.Pack, o.Currency)));
                // The three offers of each pack must map to three different products.
                Assert.Equal(3, offers.Select(o => o.Product).Distinct().Count());
            }
            Assert.NotEqual(factory.GetRemoveBrandingPackOffers(prices).Last().Product, new PackOffersFactory(new EuroCurrency(), true).GetRemoveBrandingPackOffers(prices).Last().Product);
            Assert.Equal((19d, Currency.Euro), (factory.GetSuperSalePackOffer().Price, factory.GetSuperSalePackOffer().Currency));
        }
    }
}
