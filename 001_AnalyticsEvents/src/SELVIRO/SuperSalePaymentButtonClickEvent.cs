/*
 * An event carrying the name of a payment system as a string, stored exactly as given.
 */
namespace Analytics.Events.SELVIRO
{
    public class SuperSalePaymentButtonClickEvent : IEvent
    {
        public SuperSalePaymentButtonClickEvent(string paymentSystem)
        {
            PaymentSystem = paymentSystem;
        }

        public string PaymentSystem { get; }
    }
}
