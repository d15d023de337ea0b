/*
 * An event carrying a payment-system code string, stored as given and never changed afterwards.
 */
namespace Analytics.Events.SELVIRO
{
    public class GiraffeSpeedPackSaleEvent : IEvent
    {
        public string CodePaymentSystem { get; }

        public GiraffeSpeedPackSaleEvent(string codePaymentSystem)
        {
            CodePaymentSystem = codePaymentSystem;
        }
    }
}
