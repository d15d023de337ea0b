/*
 * Gets a payment experiment for a product, button, price, country and referrer, given any
 * previously stored experiment value.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public interface IExperimentProvider
    {
        PaymentExperiment ProvideExperiment(
            string productName,
            string paymentButton,
            double paymentAmount,
            string country,
            string referrer,
            string experimentValue);
    }
}
