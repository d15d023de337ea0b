/*
 * Builds a payment link from a fixed amount. The price is rounded to two decimals and printed with
 * a dot separator, and the analytics session guid is wrapped as a base64 JSON referrer. Both go,
 * with the product name and country, into the injected URI provider, whose absolute URI is
 * returned as the link. The referrer is recomputed and stored in _referrer on each GenerateLink
 * call.
 */
using System;
using System.Globalization;
using System.Text;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Newtonsoft.Json;

namespace Monetization.Payments
{
    public class DirectContextualCommercePayment : WebPayment
    {
        private readonly double _paymentAmount;
        private string _referrer;
        private readonly string _productName;
        private readonly string _country;
        private readonly IUriProvider _uriProvider;

        public DirectContextualCommercePayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double paymentAmount, IUriProvider uriProvider, string productName, string country)
            : base(webPaymentAnalyticsSender)
        {
            _paymentAmount = paymentAmount;
            _uriProvider = uriProvider;
            _productName = productName;
            _country = country;
        }

        public override string GenerateLink()
        {
            var roundedPrice = System.Math.Round(Convert.ToDecimal(_paymentAmount, CultureInfo.InvariantCulture), 2);
            var defaultNumberFormattingInfo = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            defaultNumberFormattingInfo.NumberFormat.NumberDecimalSeparator = ".";
            // Format "0.##" drops trailing zeros, so 19.90 prints "19.9" and 20.00 prints "20";
            // the cloned invariant culture keeps the separator a dot whatever the machine culture.
            var priceString = roundedPrice.ToString("0.##", defaultNumberFormattingInfo);
            var referrerString = JsonConvert.SerializeObject(new { AnalyticSessionGuid = AnalyticSessionGuid.ToString() });
            var referrerBytesArray = Encoding.UTF8.GetBytes(referrerString);
            _referrer = Convert.ToBase64String(referrerBytesArray);
            var paymentUriParameters = new PaymentQueryParametersModel {Price = priceString, Referrer = _referrer, ProductName = _productName, Country = _country};
            return _uriProvider.ProvideUri(paymentUriParameters).AbsoluteUri;
        }
    }
}
