/*
 * Builds checkout links for a hosted store by adding a query string to one of three fixed base
 * URLs plus a caller-given path end. The three static factories choose the base: one-step
 * checkout, two-step product page, or a test-store product page. Only the two-step factory accepts
 * a coupon. Because the constructors are private, instances come only from these factories, and
 * GenerateLink reads just the stored fields and the inherited analytics session guid.
 */
using System;
using System.Text;
using Common.Tools;

namespace Monetization.Payments
{
    public class FastSpringPayment : WebPayment
    {
        private readonly string _urlEnd;
        private readonly double _price;
        private readonly string _userGuid;
        private readonly string _currencyCode;
        private readonly string _url;
        private readonly string _coupon;

        private const string OneStepUrlBase = "https://sites.fastspring.com/obsania/checkout/";
        private const string TwoStepUrlBase = "https://sites.fastspring.com/obsania/product/";
        private const string TwoStepUrlTestStoreBase = "https://sites.fastspring.com/obsaniatest/product/";

        public static FastSpringPayment CreateOneStepPayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD")
        {
            return new FastSpringPayment(OneStepUrlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode);
        }

        public static FastSpringPayment CreatePayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD", string coupon = null)
        {
            return new FastSpringPayment(TwoStepUrlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode, coupon);
        }

        public static FastSpringPayment CreateTwoStepTestStorePayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD")
        {
            return new FastSpringPayment(TwoStepUrlTestStoreBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode);
        }

        /// <summary>
        /// Chains to the full constructor with a null coupon; the one-step and test-store factories
        /// use it, so their links never carry a coupon.
        /// </summary>
        private FastSpringPayment(string urlBase, string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode)
            : this(urlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode, null)
        {
        }

        private FastSpringPayment(string urlBase, string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode, string coupon)
            : base(webPaymentAnalyticsSender)
        {
            _url = urlBase;
            _urlEnd = urlEnd;
            _price = price;
            _userGuid = userGuid;
            _currencyCode = currencyCode;
            _coupon = coupon;
        }

        public override string GenerateLink()
        {
            // The price becomes whole cents: 19.99 yields 1999, and 9.999 rounds to 10.00 and
            // yields 1000. Math.Round on a decimal rounds midpoints to even, so 0.125 gives 0.12
            // and then 12.
            var totalPrice = Convert.ToInt32(System.Math.Round(Convert.ToDecimal(_price), 2) * 100);

            var linkBuilder = new StringBuilder(_url + _urlEnd);
            linkBuilder.Append("?");
            linkBuilder.Append(string.Format("tags=total={0}", totalPrice));

            // For EUR the same cent total is also tagged as total_eur, giving
            // tags=total=1999,total_eur=1999; the comparison is exact and case-sensitive, so "eur"
            // does not match.
            if (_currencyCode == "EUR")
            {
                linkBuilder.Append(string.Format(",total_eur={0}", totalPrice));
            }

            // The referrer is added only when a user guid is present, yet it encodes the inherited
            // session guid rather than the user guid.
            if (!string.IsNullOrEmpty(_userGuid))
            {
                var base64Referrer = ObjectToBase64EncodedJsonSerializator.Serialize(new { AnalyticSessionGuid = AnalyticSessionGuid.ToString() });
                linkBuilder.Append(string.Format("&referrer={0}", base64Referrer));
            }

            if (_currencyCode == "EUR")
            {
                linkBuilder.Append(string.Format("&currency={0}", _currencyCode));
            }
            
            // Null, empty and whitespace-only coupons are skipped; any other coupon is appended as
            // given, without URL encoding.
            if (!string.IsNullOrWhiteSpace(_coupon))
            {
                linkBuilder.Append(string.Format("&coupon={0}", _coupon));
            }

            return linkBuilder.ToString();
        }
    }
}
