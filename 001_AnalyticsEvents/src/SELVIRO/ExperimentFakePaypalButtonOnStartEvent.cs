/*
 * Event carrying the PayPalButtonWithPaymentWayByFastspring variant, taken in the constructor and
 * exposed through a get-only property.
 */
using Toggling.Experiments.FakePaypalButton;

namespace Analytics.Events.SELVIRO
{
    public class ExperimentFakePaypalButtonOnStartEvent : IEvent
    {
        public ExperimentFakePaypalButtonOnStartEvent(PayPalButtonWithPaymentWayByFastspringVariants variant)
        {
            Variant = variant;
        }

        public PayPalButtonWithPaymentWayByFastspringVariants Variant { get; }
    }
}
