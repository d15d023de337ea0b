/*
 * Pays for the gold pack's unlimited offer through PayPal twice. While the StandInServer answers,
 * the opened link comes from its link provider and no analytics event is sent. After the server is
 * disposed, a PayPal link is opened and one fallback event is recorded.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using Analytics.Events.SELVIRO;
using Monetization.Packs;
using Monetization.Payments;
using Servers;
using Xunit;

namespace Tests.Monetization
{
    public class PayPalPaymentTests
    {
        private static (RecordingUrlOpener, RecordingAnalytics) Pay(StandInServer server)
        {
            var opener = new RecordingUrlOpener();
            var analytics = new RecordingAnalytics();
            // The handler sends the generator's HTTP calls to the server's port, so disposing the
            // server makes the provider unreachable.
            var generator = new PayPalLinkGenerator(new Environment(), analytics, new HttpClient(new RedirectToStandInHandler(server.Port)), "de-DE");
            // The last gold offer is the unlimited one at 49.99, the amount the first link must
            // carry.
            var offer = new PackOffersFactory(new EuroCurrency(), false).GetGoldPackOffers(new SubscriptionPricesProvider(new PriceExtractor(null, "DE", "gold"), 4.99, 24.99, 49.99)).Last();
            // The assertions follow Pay directly, so the payment must finish before it returns.
            new PayPalSystem(new SyncExecutor(), opener, generator, null).Pay(new PaymentInfo(Guid.NewGuid(), offer));
            return (opener, analytics);
        }

        [Fact]
        public void OpensTheProvidersLinkOrTheFallbackLinkWhenTheProviderIsDown()
        {
            using (var server = new StandInServer())
            {
                server.Start();
                var (opener, analytics) = Pay(server);

                var query = HttpUtility.ParseQueryString(Assert.Single(opener.Opened).Query);
                Assert.Equal(("dravotovideoconvertergoldpackunlimited", "49.99", "EUR", "DE"), (query["item_name"], query["amount"], query["currency_code"], query["lc"]));
                Assert.Equal("/paypal_payment_url_provider.php", server.ReceivedRequests.Single().Path);
                Assert.Empty(analytics.Events);

                server.Dispose();
                (opener, analytics) = Pay(server);

                Assert.StartsWith("https://www.paypal.com/", Assert.Single(opener.Opened).AbsoluteUri);
                Assert.IsType<DefaultPaypalPaymentLinkGeneratedEvent>(Assert.Single(analytics.Events));
            }
        }
    }
}
