/*
 * Event with two independent flags, IsRealPayPalButton and IsPayPal, both fixed by the
 * constructor; any of the four combinations can be built.
 */
namespace Analytics.Events.SELVIRO
{
    public class FakePayPalButtonButtonGiraffeSpeedPackSaleEvent : IEvent
    {
        public bool IsRealPayPalButton { get; }

        public bool IsPayPal { get; }

        public FakePayPalButtonButtonGiraffeSpeedPackSaleEvent(bool isRealPayPalButton, bool isPayPal)
        {
            IsRealPayPalButton = isRealPayPalButton;
            IsPayPal = isPayPal;
        }
    }
}
