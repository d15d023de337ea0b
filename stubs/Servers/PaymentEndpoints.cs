// Stands in for the payment services the code asks for links: the PayPal link provider and the
// direct payment service. Each answer is computed from the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;

namespace Servers
{
    public static class PaymentEndpoints
    {
        private static readonly string[] CardVariants = { "product_page", "one_step_checkout" };
        private static readonly Random Random = new Random();

        /// <summary>
        /// GET /paypal_payment_url_provider.php?api_version=2&amp;price&amp;country&amp;custom&amp;product_name&amp;currency:
        /// answers, as text, the PayPal buy-now link for that product, price and currency.
        /// </summary>
        public static Answer PayPalPaymentUrl(ReceivedRequest request)
        {
            var query = HttpUtility.ParseQueryString(request.Query);
            if (query["api_version"] != "2" || string.IsNullOrEmpty(query["product_name"])
                || !double.TryParse(query["price"], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                return Answer.Text(400, "api_version=2, product_name and price expected");
            }

            var link = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&no_shipping=1"
                       + "&business=" + HttpUtility.UrlEncode("infinite@team.dravoto.com")
                       + "&item_name=" + HttpUtility.UrlEncode(query["product_name"])
                       + "&amount=" + HttpUtility.UrlEncode(query["price"])
                       + "&currency_code=" + HttpUtility.UrlEncode(string.IsNullOrEmpty(query["currency"]) ? "USD" : query["currency"])
                       + "&lc=" + HttpUtility.UrlEncode(query["country"] ?? string.Empty)
                       + "&custom=" + HttpUtility.UrlEncode(query["custom"] ?? string.Empty);
            return Answer.Text(200, link);
        }

        /// <summary>
        /// GET /payment?productName&amp;paymentButton&amp;price&amp;country&amp;referrer: redirects (301) to the
        /// card payment page of the variant named in X-Experiment, or of one picked at random when
        /// the request names none it knows; the variant goes back in X-Experiment.
        /// </summary>
        public static Answer Payment(ReceivedRequest request)
        {
            var query = HttpUtility.ParseQueryString(request.Query);
            if (string.IsNullOrEmpty(query["productName"])
                || !decimal.TryParse(query["price"], NumberStyles.Float, CultureInfo.InvariantCulture, out var price))
            {
                return Answer.Text(400, "productName and price expected");
            }

            request.Headers.TryGetValue("X-Experiment", out var variant);
            if (!CardVariants.Contains(variant))
            {
                lock (Random)
                {
                    variant = CardVariants[Random.Next(CardVariants.Length)];
                }
            }

            var page = variant == "one_step_checkout" ? "checkout" : "product";
            var location = $"https://sites.fastspring.com/obsania/{page}/{Uri.EscapeDataString(query["productName"])}"
                           + "?tags=" + HttpUtility.UrlEncode($"total={(int)Math.Round(price * 100)}")
                           + "&referrer=" + HttpUtility.UrlEncode(query["referrer"] ?? string.Empty);
            return Answer.Redirect(301, location, new Dictionary<string, string> { ["X-Experiment"] = variant });
        }
    }
}
