/*
 * Gets the payment experiment for a product, price, country and referrer.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public interface IPaymentExperimentRetriever
    {
        PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer);
    }
}
