/*
 * Specializes the generic Experiment base for the payment-button variants, handing it the injected
 * variants, croupier, storage and converter together with a fixed key.
 */
using Toggling;

namespace Toggling.Experiments.SinglePaymentButton
{
    public class SinglePaymentButtonExperiment
        : Experiment<IExperimentVariants<SinglePaymentButtonExperimentVariants>, SinglePaymentButtonExperimentVariants>
    {
        /// <summary>
        /// Passed as the base constructor's final argument, so changing this text changes the key
        /// the base receives.
        /// </summary>
        private const string StorageKey = "singlePaymentButton";

        public SinglePaymentButtonExperiment(
            IExperimentVariants<SinglePaymentButtonExperimentVariants> variants,
            ICroupier<SinglePaymentButtonExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<SinglePaymentButtonExperimentVariants> converter)
            : base(variants, croupier, storage, converter, StorageKey)
        {
        }
    }

    /// <summary>
    /// Each injected collaborator is typed over this two-member enum.
    /// </summary>
    public enum SinglePaymentButtonExperimentVariants
    {
        Removed,
        Added
    }
}
