/*
 * Builds the contextual-commerce link on the production or staging direct-link host, putting
 * country, price, product name and referrer into a form-encoded query; it matches the cross-sell
 * provider except for the experiment parameter.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Common.Tools;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class DirectContextualCommerceUriProvider : IUriProvider
    {
        private readonly Uri _baseUri;

        public DirectContextualCommerceUriProvider(IEnvironmentProvider environmentProvider)
        {
            // Production gets the HTTPS host; any other environment gets the plain-HTTP staging
            // host.
            _baseUri = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                ? new Uri("https://direct.dravoto.com")
                : new Uri("http://staging-direct.dravoto.com");
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            var uriBuilder = new UriBuilder(_baseUri) {Path = "/ContextualCommerce"};

            var queryParameteresDictionary = new Dictionary<string, string>
            {
                {"country", queryParameters.Country},
                {"price", queryParameters.Price},
                {"productName", queryParameters.ProductName},
                {"referrer", queryParameters.Referrer},
            };

            // Values are form-encoded (spaces become '+'), and the call blocks until the encoded
            // string is read.
            uriBuilder.Query = new FormUrlEncodedContent(queryParameteresDictionary).ReadAsStringAsync().Result;

            return uriBuilder.Uri;
        }
    }
}
