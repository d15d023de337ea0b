/*
 * Carries out payment for the given payment info and returns nothing.
 */
namespace Monetization.Payments
{
    public interface IPaymentSystem
    {
        void Pay(IPaymentInfo paymentInfo);
    }
}
