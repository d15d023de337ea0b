/*
 * Event holding a single unlimited flag, set once by the constructor.
 */
namespace Analytics.Events.SELVIRO
{
    public class ShowInAppPaymentWindowEvent : IEvent
    {
        public ShowInAppPaymentWindowEvent(bool isUnlimited)
        {
            IsUnlimited = isUnlimited;
        }

        public bool IsUnlimited { get; }
    }
}
