/*
 * Event with an unlimited flag and a payment system string, both kept exactly as passed to the
 * constructor.
 */
namespace Analytics.Events.SELVIRO
{
    public class SelectPaymentSystemInAppEvent : IEvent
    {

        public SelectPaymentSystemInAppEvent(bool isUnlimited, string paymentSystem)
        {
            IsUnlimited = isUnlimited;
            PaymentSystem = paymentSystem;
        }

        public bool IsUnlimited { get; }

        public string PaymentSystem { get; }
    }
}
