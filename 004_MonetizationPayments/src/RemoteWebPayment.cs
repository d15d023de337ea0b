/*
 * Produces a card payment link by first asking a payment-experiment backend. When that call fails
 * on network errors or returns an empty link, it builds a default link through the URI provider
 * instead. Both paths record experiment info in the shared parameters builder: the backend's
 * variant when it names one, otherwise "Default_link". The _referrer field carries state between
 * the paths: the backend attempt may set it, and the local link reuses it.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Experiments.Tools;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PaymentExperiment;
using NLog;

namespace Monetization.Payments
{
    public class RemoteWebPayment : WebPayment
    {
        /// <summary>
        /// Starts empty, so a local link built without a user guid carries an empty referrer.
        /// </summary>
        private string _referrer = string.Empty;
        private readonly string _productName;
        private readonly double _paymentAmount;
        private readonly string _userGuid;
        private readonly string _country;
        private readonly IPaymentExperimentRetriever _paymentExperimentRetriever;
        private readonly IUriProvider _uriProvider;
        private readonly IExtendablePaymentParametersBuilder _parametersBuilder;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IAnalytics _analytics;

        public RemoteWebPayment(
            string productName,
            double paymentAmount,
            string userGuid,
            string country,
            IPaymentExperimentRetriever paymentExperimentRetriever,
            IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
            IUriProvider uriProvider,
            IExtendablePaymentParametersBuilder parametersBuilder,
            IAnalytics analytics) : base(webPaymentAnalyticsSender)
        {
            _productName = productName;
            _paymentAmount = paymentAmount;
            _userGuid = userGuid;
            _country = country;
            _paymentExperimentRetriever = paymentExperimentRetriever;
            _uriProvider = uriProvider;
            _parametersBuilder = parametersBuilder;
            _analytics = analytics;
        }

        public override string GenerateLink()
        {
            var link = string.Empty;
            try
            {
                // Only exceptions whose inner exception is an HTTP failure or a task cancellation,
                // such as a timeout, are absorbed; any other exception from the backend call
                // propagates to the caller.
                link = GenerateLinkOnBackend();
            }
            catch (Exception e)
                when (e.InnerException is HttpRequestException || e.InnerException is TaskCanceledException)
            {
                Logger.Warn("Fail to generate payment link on backend: {0}", e);
            }

            // A null or empty link falls back to the local link, whether it comes from a caught
            // failure or from the backend itself.
            var result = string.IsNullOrEmpty(link) ? GenerateLinkLocally() : link;
            Logger.Info($"Generated web payment link: {result}");
            return result;
        }

        private string GenerateLinkLocally()
        {
            _analytics.HandleEvent(new DefaultCardPaymentLinkGeneratedEvent());
            _parametersBuilder.AppendExperimentInfo(new PaymentExperimentInfo(_productName, "Default_link"));
            // The price goes as whole cents: 19.99 becomes "1999" and 5 becomes "500".
            var priceString = Convert.ToInt32(System.Math.Round(Convert.ToDecimal(_paymentAmount, CultureInfo.InvariantCulture), 2) * 100).ToString();
            var paymentUriParameters = new PaymentQueryParametersModel {Price = priceString, Referrer = _referrer, ProductName = _productName, Country = _country};
            return _uriProvider.ProvideUri(paymentUriParameters).AbsoluteUri;
        }

        private string GenerateLinkOnBackend()
        {
            // The referrer is set only when a user guid is present, but it encodes the inherited
            // analytics session guid.
            if (!string.IsNullOrEmpty(_userGuid))
            {
                _referrer = ObjectToBase64EncodedJsonSerializator.Serialize(new {AnalyticSessionGuid = AnalyticSessionGuid.ToString()});
            }

            var result = _paymentExperimentRetriever.GetExperiment(_productName, _paymentAmount, _country, _referrer);

            // With an empty variant and a non-empty link, no experiment info is recorded at all.
            if (!string.IsNullOrEmpty(result.Variant))
            {
                _parametersBuilder.AppendExperimentInfo(new PaymentExperimentInfo(_productName, result.Variant));
            }

            return result.Link;
        }
    }
}
