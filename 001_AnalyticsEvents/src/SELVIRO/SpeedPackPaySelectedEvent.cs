/*
 * Event holding three independent flags: real PayPal button, unlimited and PayPal.
 */
namespace Analytics.Events.SELVIRO
{
    public class SpeedPackPaySelectedEvent : IEvent
    {
        /// <summary>
        /// All three parameters are bools, so swapping two arguments still compiles; the order is
        /// real button, unlimited, PayPal.
        /// </summary>
        public SpeedPackPaySelectedEvent(
            bool isRealPayPalButton,
            bool isUnlimited,
            bool isPaypal)
        {
            IsRealPayPalButton = isRealPayPalButton;
            IsUnlimited = isUnlimited;
            IsPayPal = isPaypal;
        }

        public bool IsRealPayPalButton { get; }

        public bool IsUnlimited { get; }

        public bool IsPayPal { get; }
    }
}
