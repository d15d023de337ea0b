/*
 * Records a payment-system string, a pack name and a price. The price is a double, so fractional
 * amounts are kept as floating-point values.
 */
namespace Analytics.Events.SELVIRO
{
    public class AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent : IEvent
    {
        public AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent(
            string paymentSystem,
            string pack,
            double price)
        {
            PaymentSystem = paymentSystem;
            Pack = pack;
            Price = price;
        }

        public string PaymentSystem { get; }
        public string Pack { get; }
        public double Price { get; }
    }
}
