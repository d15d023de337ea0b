/*
 * Turns payment query parameters into the URI a payment opens.
 */
using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public interface IUriProvider
    {
        Uri ProvideUri(PaymentQueryParametersModel queryParameters);
    }
}
