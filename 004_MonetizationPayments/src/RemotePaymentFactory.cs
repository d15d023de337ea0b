/*
 * Creates the two web payment objects for one purchase: a PayPal payment backed by a fixed
 * fallback link, and a card payment that goes through FastSpring. The card payment uses a remotely
 * chosen experiment that is remembered in the registry. The constructor only stores the purchase
 * details and collaborators; each Get call builds fresh helper objects and hands them, with those
 * details, to the payment class. The currency is read from the currency provider at call time, not
 * at construction.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Analytics;
using Common.Experiments.Tools;
using Common.Tools;
using Common.Tools.PaymentLinkExperiments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.Experiment.PaypalVsFastspring;
using Monetization.Payments.PaymentExperiment;
using Newtonsoft.Json;
using Toggling.Experiments;

namespace Monetization.Payments
{
    public class RemotePaymentFactory : IPaymentFactory
    {
        /// <summary>
        /// Ends with '/', so FastspringUriProvider appends the product name to this path.
        /// </summary>
        private const string FastspringUriString = "https://sites.fastspring.com/obsania/product/";
        /// <summary>
        /// Fixed fallback link whose query already holds its item, amount and currency.
        /// </summary>
        private const string PaypalDefaultUriString = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=megapack%40team.dravoto.com&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=99&lc=US&no_shipping=1&currency_code=USD";
        /// <summary>
        /// Registry key under the current user where card experiment variants are stored per
        /// product.
        /// </summary>
        private const string PaymentByCardExperimentsPath = @"Software\Dravoto\DravotoVideoConverter\Payments\Card";

        private readonly string _payPalProductId;
        private readonly string _fastSpringUrlEnd;
        private readonly double _paymentAmount;
        private readonly Guid _userGuid;
        private readonly string _country;
        private readonly string _cultureName;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IOfferCurrencyProvider _currencyProvider;
        private readonly IExtendablePaymentParametersBuilder _parametersBuilder;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly IExperimentProvider _paymnetExperimentProvider;

        /// <summary>
        /// Stores the arguments as given; nothing is validated or called here.
        /// </summary>
        public RemotePaymentFactory(
            string payPalProductId,
            string fastSpringUrlEnd,
            double paymentAmount,
            Guid userGuid,
            string cultureName,
            string country,
            IExperimentProvider paymnetExperimentProvider,
            IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
            IEnvironmentProvider environmentProvider,
            IOfferCurrencyProvider currencyProvider,
            IExtendablePaymentParametersBuilder parametersBuilder,
            IAnalytics analytics,
            HttpClient httpClient)
        {
            _payPalProductId = payPalProductId;
            _fastSpringUrlEnd = fastSpringUrlEnd;
            _paymentAmount = paymentAmount;
            _userGuid = userGuid;
            _cultureName = cultureName;
            _country = country;
            _paymnetExperimentProvider = paymnetExperimentProvider;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _environmentProvider = environmentProvider;
            _currencyProvider = currencyProvider;
            _parametersBuilder = parametersBuilder;
            _analytics = analytics;
            _httpClient = httpClient;
        }

        public IWebPayment GetPayPalPayment()
        {
            // The fallback PayPal link is a fixed URI; the query parameters passed to ProvideUri
            // are ignored.
            var paypalUriProvider = new DefaultUriProvider(new Uri(PaypalDefaultUriString));

            // The currency code is taken now, so a later currency change needs a new call.
            return new ServerSuppliedPayPalPayment(
                _payPalProductId,
                _paymentAmount,
                _cultureName,
                _webPaymentAnalyticsSender,
                _environmentProvider,
                _analytics,
                _httpClient,
                _currencyProvider.GetCurrency().ToCurrencyCode(),
                paypalUriProvider);
        }

        /// <summary>
        /// Each call builds its own storage, retriever and uri provider; nothing is cached between
        /// calls.
        /// </summary>
        public IWebPayment GetCardWebPayment()
        {
            // A new storage object on each call, pointed at the same registry key.
            var paymentLinkExperimentsStorage = new PaymentLinkExperimentsStorage(
                new Regedit(Hive.CurrentUser, PaymentByCardExperimentsPath));

            var paymentExperimentRetriever = new FastSpringPaymentExperimentRetriever(
                _paymnetExperimentProvider, paymentLinkExperimentsStorage);

            // Currency is not fixed here: FastspringUriProvider asks the provider on every link it
            // builds.
            var fastspringUriProvider =
                new FastspringUriProvider(_currencyProvider, new Uri(FastspringUriString));

            // The user GUID is passed in its default string form.
            return new RemoteWebPayment(
                _fastSpringUrlEnd,
                _paymentAmount,
                _userGuid.ToString(),
                _country,
                paymentExperimentRetriever,
                _webPaymentAnalyticsSender,
                fastspringUriProvider,
                _parametersBuilder,
                _analytics);
        }
    }
}
