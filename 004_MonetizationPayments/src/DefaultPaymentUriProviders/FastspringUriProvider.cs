/*
 * Builds a card-payment link by appending the product name to the base path and adding a query of
 * price tags, an optional referrer and, for Euro offers, a currency code. The currency is read
 * from the provider on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Tools.Utils;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class FastspringUriProvider : IUriProvider
    {
        private readonly IOfferCurrencyProvider _currencyProvider;
        private readonly Uri _baseUri;

        public FastspringUriProvider(IOfferCurrencyProvider currencyProvider, Uri baseUri)
        {
            _currencyProvider = currencyProvider;
            _baseUri = baseUri;
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            var currency = _currencyProvider.GetCurrency();
            var queryDict = new Dictionary<string, string>
            {
                ["tags"] = $"total={queryParameters.Price}",
            };

            // For Euro the price is tagged twice: price "9.99" gives tags
            // "total=9.99,total_eur=9.99" before encoding.
            if (currency == Currency.Euro)
            {
                queryDict["tags"] += $",total_eur={queryParameters.Price}";
            }

            // The referrer is added only when non-empty and is not URL-encoded here.
            if (!string.IsNullOrEmpty(queryParameters.Referrer))
            {
                queryDict["referrer"] = queryParameters.Referrer;
            }

            if (currency == Currency.Euro)
            {
                queryDict.Add("currency", currency.ToCurrencyCode());
            }

            // Only the tags value is encoded; keys and the other values reach the query as they
            // are.
            queryDict["tags"] = HttpUtility.UrlEncode(queryDict["tags"]);
            var queryString = CreateQueryString(queryDict);

            var uriBuilder = new UriBuilder(_baseUri) {Path = System.IO.Path.Combine(_baseUri.LocalPath, queryParameters.ProductName), Query = queryString};

            return uriBuilder.Uri;
        }

        /// <summary>
        /// Joins the pairs as key=value with '&amp;' and no further encoding.
        /// </summary>
        private string CreateQueryString(Dictionary<string, string> queryDict)
        {
            return string.Join("&", queryDict.Select(s => $"{s.Key}={s.Value}"));
        }
    }
}
