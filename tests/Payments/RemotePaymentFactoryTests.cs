/*
 * Checks that the payment factory takes PayPal links from a link-provider endpoint, takes card
 * links from a remote experiment service, and builds a card link locally when that service cannot
 * be reached. Each test starts the local server `_server`, and the shared HttpClient is routed to
 * its port through `RedirectToStandInHandler`. The assertions then read three things: the requests
 * the server received, the analytics events and variants captured by `Recorder`, and the card
 * variant kept in registry storage under the product name. A second factory sends that stored
 * variant back in the `X-Experiment` header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Experiments.Tools;
using Common.Tools;
using Common.Tools.PaymentLinkExperiments;
using Monetization.Payments;
using Monetization.Payments.PaymentExperiment;
using Servers;
using Xunit;

namespace Tests.Payments
{
    public class RemotePaymentFactoryTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();
        private readonly HttpClient _httpClient;
        private readonly Recorder _recorder = new Recorder();
        /// <summary>
        /// A new product name for each test instance keeps one test's stored variant apart from
        /// another's. `StoredVariant` is keyed by product, and the service-down test expects it to
        /// be null.
        /// </summary>
        private readonly string _product = "goldpack-" + Guid.NewGuid().ToString("N");

        public RemotePaymentFactoryTests()
        {
            // The server must be running before the handler is built, because the handler needs
            // its port.
            _server.Start();
            // The experiment provider reads the service's redirect itself: the client must not follow it.
            _httpClient = new HttpClient(new RedirectToStandInHandler(_server.Port) { InnerHandler = new HttpClientHandler { AllowAutoRedirect = false } });
        }

        public void Dispose() => _server.Dispose();

        private class Staging : IEnvironmentProvider
        {
            public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
        }

        private class Euro : IOfferCurrencyProvider
        {
            public Currency GetCurrency() => Currency.Euro;
        }

        /// <summary>
        /// One object serves both as the analytics sink and as the payment-parameters builder. It
        /// is therefore passed twice to the factory, so events and variants land in one place.
        /// </summary>
        private class Recorder : IAnalytics, IExtendablePaymentParametersBuilder
        {
            public List<IEvent> Events { get; } = new List<IEvent>();
            public List<string> Variants { get; } = new List<string>();
            public void HandleEvent(IEvent e) => Events.Add(e);
            /// <summary>
            /// Only the variant is recorded. The tests compare these strings with the stored and
            /// default variants.
            /// </summary>
            public void AppendExperimentInfo(PaymentExperimentInfo experimentInfo) => Variants.Add(experimentInfo.Variant);
        }

        /// <summary>
        /// Each call makes a new factory with a new Guid but shares `_recorder` and `_httpClient`.
        /// The list of requests and recorded values therefore grows across calls within a test.
        /// </summary>
        private RemotePaymentFactory Factory() =>
            new RemotePaymentFactory("goldpackunlimited", _product, 19.99, Guid.NewGuid(), "uk-UA", "UA",
                new RemotePaymentExperimentProvider(new Staging(), _httpClient), null, new Staging(), new Euro(), _recorder, _recorder, _httpClient);

        /// <summary>
        /// Reads the variant stored for `product` under the current user's registry key, the same
        /// place the factory writes it.
        /// </summary>
        private static string StoredVariant(string product) =>
            new PaymentLinkExperimentsStorage(new Regedit(Hive.CurrentUser, @"Software\Dravoto\DravotoVideoConverter\Payments\Card")).GetExperimentValue(product);

        [Fact]
        public void PayPalLinkComesFromTheLinkProvider()
        {
            var link = new Uri(Factory().GetPayPalPayment().GenerateLink());

            // `Single` fails unless the PayPal link cost exactly one request, to the link-provider
            // path.
            var request = _server.ReceivedRequests.Single();
            Assert.Equal("/paypal_payment_url_provider.php", request.Path);
            var query = HttpUtility.ParseQueryString(link.Query);
            // The item name, the price 19.99, the currency code EUR from `Euro`, and the country
            // `UA` as `lc` all come from the factory's arguments.
            Assert.Equal(("goldpackunlimited", "19.99", "EUR", "UA"), (query["item_name"], query["amount"], query["currency_code"], query["lc"]));
            // The PayPal path raises no analytics events.
            Assert.Empty(_recorder.Events);
        }

        [Fact]
        public void CardLinkComesFromTheServiceWhoseVariantIsKeptAndSentBack()
        {
            // The first factory has no stored variant yet. The service's answer is stored, and the
            // second factory reads it and sends it back.
            var first = Factory().GetCardWebPayment().GenerateLink();
            var second = Factory().GetCardWebPayment().GenerateLink();

            var requests = _server.ReceivedRequests;
            Assert.Equal("/payment", requests[0].Path);
            Assert.Contains($"productName={_product}&paymentButton=card&price=19.99&country=UA", requests[0].Query);
            // No `X-Experiment` header is sent on the first request, because nothing was stored
            // before it.
            Assert.False(requests[0].Headers.ContainsKey("X-Experiment"));
            var variant = StoredVariant(_product);
            Assert.Equal(variant, requests[1].Headers["X-Experiment"]);
            // Both link builds append the same variant to the parameters builder: the first from
            // the service, the second after sending it back.
            Assert.Equal(new[] { variant, variant }, _recorder.Variants);
            var page = new Uri(first).GetLeftPart(UriPartial.Path);
            Assert.Equal(page, new Uri(second).GetLeftPart(UriPartial.Path));
            // The service's page may be either the product or the checkout path for this product.
            Assert.Matches("^https://sites.fastspring.com/obsania/(product|checkout)/" + _product + "$", page);
        }

        [Fact]
        public void TheServiceReceivesTheValuesAsGiven()
        {
            // The values contain `&`, spaces, `+` and `=`. Parsing the received query must give
            // them back unchanged, which shows they were URL-encoded on the way out.
            new RemotePaymentExperimentProvider(new Staging(), _httpClient).ProvideExperiment("gold & mp3 pack", "card", 1, "UA", "eyJ+Lw==", "");

            var query = HttpUtility.ParseQueryString(_server.ReceivedRequests.Single().Query);
            Assert.Equal(("gold & mp3 pack", "UA", "eyJ+Lw=="), (query["productName"], query["country"], query["referrer"]));
        }

        [Fact]
        public void CardLinkIsBuiltLocallyWhenTheServiceIsDown()
        {
            // Disposing the server first makes the request to the service fail, which forces the
            // local fallback.
            _server.Dispose();

            var link = new Uri(Factory().GetCardWebPayment().GenerateLink());

            Assert.Equal("https://sites.fastspring.com/obsania/product/" + _product, link.GetLeftPart(UriPartial.Path));
            var query = HttpUtility.ParseQueryString(link.Query);
            // The price in `tags` is in cents: 19.99 × 100 = 1999, written for both `total` and
            // `total_eur`.
            Assert.Equal(("total=1999,total_eur=1999", "EUR"), (query["tags"], query["currency"]));
            // The fallback raises exactly one event, of type
            // `DefaultCardPaymentLinkGeneratedEvent`.
            Assert.IsType<DefaultCardPaymentLinkGeneratedEvent>(Assert.Single(_recorder.Events));
            Assert.Equal(new[] { "Default_link" }, _recorder.Variants);
            // The `Default_link` variant goes to the builder but is not stored, so a later run
            // still asks the service.
            Assert.Null(StoredVariant(_product));
        }

        private class Answering : HttpMessageHandler
        {
            private readonly HttpStatusCode _status;
            public Answering(HttpStatusCode status) => _status = status;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Every request gets the same status, a `Location` and an `X-Experiment` of `b`,
                // whatever was asked.
                var response = new HttpResponseMessage(_status) { Headers = { Location = new Uri("https://sites.fastspring.com/obsania/product/x") } };
                response.Headers.Add("X-Experiment", "b");
                return Task.FromResult(response);
            }
        }

        [Theory]
        [InlineData(HttpStatusCode.OK, "")]
        public void OnlyARedirectNamesTheExperiment(HttpStatusCode status, string variant)
        {
            var experiment = new RemotePaymentExperimentProvider(new Staging(), new HttpClient(new Answering(status)))
                .ProvideExperiment("x", "card", 1, "US", "", "");

            Assert.Equal(variant, experiment.Variant);
            // An empty variant is expected to come with an empty link. With status 200, the
            // headers present in the answer are ignored.
            Assert.Equal(variant == "" ? "" : "https://sites.fastspring.com/obsania/product/x", experiment.Link);
        }
    }
}
