/*
 * Fetches a payment link from a server. It builds a query URL from the amount, a country code
 * taken from the culture name, the base64 referrer, the URL-encoded product id and the currency,
 * then returns the response body as the link. The production or staging template is chosen from
 * the environment provider on every call. On network failures or timeouts it returns the injected
 * URI provider's link built from empty parameters and reports a default-link event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Tools;
using Common.Tools.Web;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    public class ServerSuppliedPayPalPayment : WebPayment
    {
        /// <summary>
        /// The placeholders, in order, are price, country, referrer (custom), product name and
        /// currency; string.Format fills them in GenerateLink.
        /// </summary>
        private readonly string UrlBase = "https://pay.dravoto.com/paypal_payment_url_provider.php?api_version=2&price={0}&country={1}&custom={2}&product_name={3}&currency={4}";
        private readonly string UrlBaseStaging = "https://staging-pay.dravoto.com/paypal_payment_url_provider.php?api_version=2&price={0}&country={1}&custom={2}&product_name={3}&currency={4}";

        private readonly string _productId;
        private readonly double _paymentAmount;
        private readonly string _cultureName;
        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Country codes the server must receive in another form; codes absent from this table pass
        /// through unchanged.
        /// </summary>
        private readonly Dictionary<string, string> _convertToPayPalCountryCodes = new Dictionary<string, string>()
        {
            {"UK", "UA"},
            {"DA", "DK"},
        };
        private readonly HttpClient _httpClient;
        private readonly string _currency;
        private readonly IUriProvider _uriProvider;

        public ServerSuppliedPayPalPayment(string productId, double paymentAmount, string cultureName, 
            IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider, 
            IAnalytics analytics, HttpClient httpClient, string currency, IUriProvider uriProvider)
            : base(webPaymentAnalyticsSender)
        {
            // The session guid is reset to empty, so the referrer sent to the server carries the
            // empty guid unless a caller sets the payment session guid.
            AnalyticSessionGuid = Guid.Empty;
            _productId = productId;
            _paymentAmount = paymentAmount;
            _cultureName = cultureName;
            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _currency = currency;
            _uriProvider = uriProvider;
        }

        public override string GenerateLink()
        {
            var sUrlBase = _environmentProvider.GetEnvironment() == ApplicationEnvironment.Production ? UrlBase : UrlBaseStaging;

            var countryCode = ConvertToPayPalCountry(ExtractCountryCode(_cultureName));
            string base64Referrer = ObjectToBase64EncodedJsonSerializator.Serialize(new { AnalyticSessionGuid = AnalyticSessionGuid.ToString() });
            
            // The amount is printed with the invariant culture, so 19.99 becomes "19.99" even on
            // comma-decimal systems; only the product id is URL-encoded.
            string paymentLink = string.Format(sUrlBase, _paymentAmount.ToString(CultureInfo.InvariantCulture), countryCode, base64Referrer, WebUtility.UrlEncode(_productId), _currency);

            var response = String.Empty;
            try
            {
                // A null injected client gets a client of its own for this call, carrying the
                // program identification handler, and disposed after it.
                using var ownClient = _httpClient == null ? new HttpClient(new ProgramIdentificatorHandler()) : null;
                var client = _httpClient ?? ownClient;
                // .Result blocks the calling thread and wraps failures in an AggregateException,
                // which is why the filter below tests InnerException.
                response = client.GetStringAsync(paymentLink).Result;
            }
            catch (Exception e)
                when (e.InnerException is HttpRequestException || e.InnerException is TaskCanceledException)
            {
                // The fallback passes no price, country or referrer to the provider, and exception
                // types other than the two filtered ones are not caught.
                var paymentUriParameters = new PaymentQueryParametersModel();
                response = _uriProvider.ProvideUri(paymentUriParameters).AbsoluteUri;
                _analytics?.HandleEvent(new DefaultPaypalPaymentLinkGeneratedEvent());
            }
            return response;
        }

        private string ConvertToPayPalCountry(string twoLettersCountryCode)
        {
            // The null check is needed because Dictionary.ContainsKey throws on a null key, so a
            // null code is returned as null.
            if (twoLettersCountryCode == null || !_convertToPayPalCountryCodes.ContainsKey(twoLettersCountryCode))
                return twoLettersCountryCode;

            return _convertToPayPalCountryCodes[twoLettersCountryCode];
        }

        private string ExtractCountryCode(string cultureName)
        {
            if (String.IsNullOrEmpty(cultureName))
            {
                return null;
            }

            // Longer names must contain a hyphen followed by two uppercase letters: "en-US" gives
            // "US", "zh-Hans-CN" skips "-Ha" and gives "CN", and "en-us" gives null.
            if (cultureName.Length > 2)
            {
                var match = Regex.Match(cultureName, @"\-([A-Z]{2})");
                return match.Success ? match.Groups[1].Value : null;
            }

            // Names of one or two characters are taken as the code and uppercased: "uk" becomes
            // "UK", which the table then maps to "UA".
            return cultureName.ToUpperInvariant();
        }
    }
}
