/*
 * Experiment for the single payment button variants. It forwards every dependency unchanged to the
 * base Experiment, which picks or restores the variant during construction. The storage key is
 * looked up by this class's type. Passing isFinished true forces a fresh roll on every
 * construction.
 */
namespace Toggling.Experiments.FvdSinglePaymentButtonExperiment
{
    public class SinglePaymentButtonExperiment: Experiment<IExperimentVariants<SinglePaymentButtonExperimentVariants>, SinglePaymentButtonExperimentVariants>
    {
        public SinglePaymentButtonExperiment(
            IExperimentVariants<SinglePaymentButtonExperimentVariants> experimentVariants,
            ICroupier<SinglePaymentButtonExperimentVariants> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<SinglePaymentButtonExperimentVariants> variantConverter,
            IStorageKeyProvider storageKeyProvider,
            bool isFinished)
            : base(
                experimentVariants, 
                croupier, 
                registryBasedVariantStorage,
                variantConverter,
                storageKeyProvider,
                isFinished)
        {
        }
    }
}
