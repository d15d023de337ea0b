/*
 * Builds the contextual-commerce link on the direct-link host, choosing the production or staging
 * host once at construction. Each call copies country, price, product name and referrer into a
 * form-encoded query. It also adds the variant of the preselected cross-sell experiment, which is
 * read from the experiment object on every call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Common.Tools;
using Toggling.Experiments;
using Toggling.Experiments.PreselectedCrossSellItemsExperiment;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class DirectContextualCommercePreselectedCrossSellItemsUriProvider : IUriProvider
    {
        private readonly Uri _baseUri;
        private readonly IExperiment<PreselectedCrossSellItemsExperimentVariant> _preselectedCrossSellItemsExperiment;

        public DirectContextualCommercePreselectedCrossSellItemsUriProvider(
            IEnvironmentProvider environmentProvider,
            IAvailableExperimentsRegistry availableExperimentsRegistry)
        {
            // Only Production gets the HTTPS host; every other environment goes to the staging
            // host over plain HTTP.
            _baseUri = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                ? new Uri("https://direct.dravoto.com")
                : new Uri("http://staging-direct.dravoto.com");

            // The registry may return null; the query then reports the OnePreselected variant.
            _preselectedCrossSellItemsExperiment = availableExperimentsRegistry.Get<PreselectedCrossSellItemsExperiment, PreselectedCrossSellItemsExperimentVariant>();
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            // UriBuilder keeps the scheme and host of the base and replaces only its path.
            var uriBuilder = new UriBuilder(_baseUri) {Path = "/ContextualCommerce"};

            var queryParameteresDictionary = new Dictionary<string, string>
            {
                {"country", queryParameters.Country},
                {"price", queryParameters.Price},
                {"productName", queryParameters.ProductName},
                {"referrer", queryParameters.Referrer},
                {"preselectedCrossSellItemsExperiment", _preselectedCrossSellItemsExperiment?.Variant.ToString() ?? PreselectedCrossSellItemsExperimentVariant.OnePreselected.ToString()}
            };

            // FormUrlEncodedContent encodes each value, so a product name "Mega Pack" goes out as
            // productName=Mega+Pack; the call blocks until the string is read.
            uriBuilder.Query = new FormUrlEncodedContent(queryParameteresDictionary).ReadAsStringAsync().Result;

            return uriBuilder.Uri;
        }
    }
}
