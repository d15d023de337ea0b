/*
 * Builds a PayPal checkout link with a fixed USD currency and no-shipping flag, the product name
 * appended to the base path, and a query carrying price, item name, country and optional referrer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Tools.Utils;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class PaypalUriProvider : IUriProvider
    {
        private readonly Uri _baseUri;

        public PaypalUriProvider(Uri baseUri)
        {
            _baseUri = baseUri;
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            // Price, product name and country are URL-encoded; the business value is already
            // percent-encoded, so it is not encoded again.
            var queryDict = new Dictionary<string, string>
            {
                ["cmd"] = "_xclick",
                ["no_shipping"] = "1",
                ["currency_code"] = "USD",
                ["amount"] = HttpUtility.UrlEncode(queryParameters.Price),
                ["item_name"] = HttpUtility.UrlEncode(queryParameters.ProductName),
                ["lc"] = HttpUtility.UrlEncode(queryParameters.Country),
                ["business"] = "infinite%40team.dravoto.com"
            };

            // The referrer goes into the custom field only when non-empty, and it is not encoded.
            if (!string.IsNullOrEmpty(queryParameters.Referrer))
            {
                queryDict["custom"] = queryParameters.Referrer;
            }

            var queryString = CreateQueryString(queryDict);
            var uriBuilder = new UriBuilder(_baseUri) {Path = System.IO.Path.Combine(_baseUri.LocalPath, queryParameters.ProductName), Query = queryString};

            return uriBuilder.Uri;
        }

        /// <summary>
        /// Joins the pairs as key=value with '&amp;' without encoding anything further.
        /// </summary>
        private string CreateQueryString(Dictionary<string, string> queryDict)
        {
            return string.Join("&", queryDict.Select(s => $"{s.Key}={s.Value}"));
        }
    }
}
