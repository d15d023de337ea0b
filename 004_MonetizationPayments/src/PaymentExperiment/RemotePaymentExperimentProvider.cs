/*
 * Asks the direct-link service which payment experiment applies. It sends a GET with the product
 * details and, if one is given, the previously stored variant in a header. A redirect answer
 * carries the variant in the same header and the payment link in Location; any other answer gives
 * an empty experiment. The header is set on the HttpClient's default headers before each request.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using Common.Tools;

namespace Monetization.Payments.PaymentExperiment
{
    public class RemotePaymentExperimentProvider : IExperimentProvider
    {
        #region Private Fields

        /// <summary>
        /// Header name used both to send the stored variant and to read the assigned one.
        /// </summary>
        private const string ExperimentHeader = "X-Experiment";

        private readonly HttpClient _httpClient;
        private readonly string _directLinkServiceBaseUrl;

        #endregion

        #region Constructors

        public RemotePaymentExperimentProvider(IEnvironmentProvider environmentProvider, HttpClient httpClient)
        {
            _httpClient = httpClient;
            // Production uses the HTTPS host; any other environment uses the plain-HTTP staging
            // host.
            _directLinkServiceBaseUrl = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                ? "https://direct.dravoto.com"
                : "http://staging-direct.dravoto.com";
        }

        #endregion

        public PaymentExperiment ProvideExperiment(
            string productName,
            string paymentButton,
            double paymentAmount,
            string country,
            string referrer,
            string experimentValue)
        {
            // The values go in URL-encoded, so a product name, country or referrer with '&', '+'
            // or spaces reaches the service as it is. Price uses the invariant culture, so 9.99 is
            // always sent as "9.99", never "9,99".
            var formattedPaymentLink = $"{_directLinkServiceBaseUrl}/payment?"
                          + $"productName={WebUtility.UrlEncode(productName)}"
                          + $"&paymentButton={WebUtility.UrlEncode(paymentButton)}"
                          + $"&price={paymentAmount.ToString(CultureInfo.InvariantCulture)}"
                          + $"&country={WebUtility.UrlEncode(country)}"
                          + $"&referrer={WebUtility.UrlEncode(referrer)}";

            // This must run before the GET. The header lives in DefaultRequestHeaders, so it also
            // applies to every other request on this HttpClient until the next call changes it.
            AddExperimentHeader(experimentValue);
            using var response = _httpClient.GetAsync(formattedPaymentLink).Result;

            // Only a 301 or a 302 counts as an answer; any other status, including 200, yields an
            // empty experiment.
            if (response.StatusCode == HttpStatusCode.MovedPermanently || response.StatusCode == HttpStatusCode.Redirect)
            {
                var link = string.Empty;
                var variant = string.Empty;

                // A redirect without the header gives an empty variant and link even when Location
                // is set; with it, the first header value is taken.
                if (response.Headers.TryGetValues(ExperimentHeader, out var values))
                {
                    variant = values.First();

                    if (response.Headers.Location != null)
                    {
                        link = response.Headers.Location.AbsoluteUri;
                    }
                }

                return new PaymentExperiment(variant, link);
            }

            return new PaymentExperiment(string.Empty, string.Empty);
        }

        /// <summary>
        /// Removes any old value before adding, because Add would otherwise append a second value;
        /// a null or empty value leaves the header absent.
        /// </summary>
        private void AddExperimentHeader(string experimentValue)
        {
            if (_httpClient.DefaultRequestHeaders.Contains(ExperimentHeader))
            {
                _httpClient.DefaultRequestHeaders.Remove(ExperimentHeader);
            }

            if (!string.IsNullOrEmpty(experimentValue))
            {
                _httpClient.DefaultRequestHeaders.Add(ExperimentHeader, experimentValue);
            }
        }
    }
}
