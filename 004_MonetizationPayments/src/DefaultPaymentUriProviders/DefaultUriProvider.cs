/*
 * Uri provider that ignores the payment parameters and returns the single URI it was built with;
 * RemotePaymentFactory uses it as the PayPal fallback.
 */
using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class DefaultUriProvider : IUriProvider
    {
        private readonly Uri _defaultLink;

        public DefaultUriProvider(Uri defaultLink)
        {
            _defaultLink = defaultLink;
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            return _defaultLink;
        }
    }
}
