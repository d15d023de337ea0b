namespace Monetization.Payments
{
    /// <summary>
    /// Gives the PayPal and card web payments for one product.
    /// </summary>
    public interface IPaymentFactory
    {
        IWebPayment GetPayPalPayment();

        IWebPayment GetCardWebPayment();
    }
}
