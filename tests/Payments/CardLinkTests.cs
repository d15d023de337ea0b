/*
 * Checks the query that each card payment link builds. FastSpring links carry the total in cents,
 * the currency, the coupon and a base64 referrer holding the analytics session. Contextual
 * commerce links carry price, country, product and referrer against the staging environment.
 */
using System;
using System.Text;
using System.Web;
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Payments
{
    public class CardLinkTests
    {
        private class Staging : IEnvironmentProvider
        {
            public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
        }

        /// <summary>
        /// Decodes a referrer parameter from base64 to UTF-8 JSON and returns its
        /// AnalyticSessionGuid field.
        /// </summary>
        private static string SessionIn(string base64Referrer) =>
            (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(base64Referrer)))["AnalyticSessionGuid"];

        [Fact]
        public void FastSpringLinkCarriesCentsCurrencyReferrerAndCoupon()
        {
            var session = Guid.NewGuid();
            var payment = FastSpringPayment.CreatePayment("goldpack", null, 19.99, "user-1", "EUR", "SALE10");
            payment.SetPaymentSessionGuid(session);

            var link = new Uri(payment.GenerateLink());

            Assert.Equal("https://sites.fastspring.com/obsania/product/goldpack", link.GetLeftPart(UriPartial.Path));
            var query = HttpUtility.ParseQueryString(link.Query);
            // 19.99 in EUR gives 1999 cents in both the plain total tag and the euro total tag.
            Assert.Equal("total=1999,total_eur=1999", query["tags"]);
            Assert.Equal(session.ToString(), SessionIn(query["referrer"]));
            Assert.Equal("EUR", query["currency"]);
            Assert.Equal("SALE10", query["coupon"]);
        }

        [Fact]
        public void FastSpringLinkInDollarsWithoutUserHasOnlyTheTotal()
        {
            // No user, currency or coupon is given, and the one-step payment uses the checkout
            // path instead of the product path.
            var link = FastSpringPayment.CreateOneStepPayment("goldpack", null, 9.5, null).GenerateLink();

            // 9.5 becomes 950 cents, and the link has no other parameter.
            Assert.Equal("https://sites.fastspring.com/obsania/checkout/goldpack?tags=total=950", link);
        }

        [Fact]
        public void ContextualCommerceLinkCarriesPriceCountryProductAndReferrer()
        {
            var session = Guid.NewGuid();
            var payment = new DirectContextualCommercePayment(null, 19.499, new DirectContextualCommerceUriProvider(new Staging()), "goldpack", "DE");
            payment.SetPaymentSessionGuid(session);

            var link = new Uri(payment.GenerateLink());

            Assert.Equal("http://staging-direct.dravoto.com/ContextualCommerce", link.GetLeftPart(UriPartial.Path));
            var query = HttpUtility.ParseQueryString(link.Query);
            // The price 19.499 is expected as 19.5 in the query.
            Assert.Equal("19.5", query["price"]);
            Assert.Equal("DE", query["country"]);
            Assert.Equal("goldpack", query["productName"]);
            Assert.Equal(session.ToString(), SessionIn(query["referrer"]));
        }
    }
}
