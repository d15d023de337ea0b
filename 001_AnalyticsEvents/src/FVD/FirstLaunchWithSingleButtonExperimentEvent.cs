/*
 * Captures the single-payment-button experiment variant given to the constructor. The value is
 * exposed through a get-only property, so it cannot change after the event is built.
 */
using Toggling.Experiments;
using FvdSinglePaymentButtonExperiment = Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Analytics.Events.FVD
{
    public class FirstLaunchWithSingleButtonExperimentEvent : IEvent
    {
        public FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants SinglePaymentButtonExperimentVariant { get; }

        public FirstLaunchWithSingleButtonExperimentEvent
            (FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants singlePaymentButtonExperimentVariant)
        {
            SinglePaymentButtonExperimentVariant = singlePaymentButtonExperimentVariant;
        }
    }
}
