/*
 * A mutable bag of string query values handed to a URI provider; the callers shown format Price
 * before setting it.
 */
namespace Monetization.Payments
{
    public class PaymentQueryParametersModel
    {
        public string ProductName { get; set; }
        public string Price { get; set; }
        public string Referrer { get; set; }
        public string Country { get; set; }
    }
}
