/*
 * Records a single-payment-button experiment variant and a payment-system string, and can be built
 * only through its two static factories.
 */
using Toggling.Experiments;
using FvdSinglePaymentButtonExperiment = Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Analytics.Events.FVD
{
    public class ClickPayOnSinglePaymentButtonExperimentEvent : IEvent
    {
        public FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants ExperimentVariant { get; }

        public string PaymentSystem { get; }

        public static ClickPayOnSinglePaymentButtonExperimentEvent WithPayPal(FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants experimentVariant)
        {
            return new ClickPayOnSinglePaymentButtonExperimentEvent(experimentVariant, "paypal");
        }

        public static ClickPayOnSinglePaymentButtonExperimentEvent WithFastSpring(FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants experimentVariant)
        {
            return new ClickPayOnSinglePaymentButtonExperimentEvent(experimentVariant, "fastspring");
        }

        /// <summary>
        /// Being private limits PaymentSystem to the two literals passed by WithPayPal and
        /// WithFastSpring, "paypal" and "fastspring", so other values cannot be created.
        /// </summary>
        private ClickPayOnSinglePaymentButtonExperimentEvent(
            FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants experimentVariant,
            string paymentSystem)
        {
            ExperimentVariant = experimentVariant;
            PaymentSystem = paymentSystem;
        }
    }
}
