/*
 * Declares a two-state variant enum and an experiment class over it that adds no behavior of its
 * own. The class only forwards its constructor arguments to the generic Experiment base.
 */
namespace Toggling.Experiments.AbSubscriptionGiraffeExperiment
{
    /// <summary>
    /// Enabled comes first, so it is the enum's default value, 0.
    /// </summary>
    public enum AbSubscriptionGiraffeExperimentVariants
    {
        Enabled,
        Disabled
    }

    public class AbSubscriptionGiraffeExperiment : Experiment<IExperimentVariants<AbSubscriptionGiraffeExperimentVariants>, AbSubscriptionGiraffeExperimentVariants>
    {
        /// <summary>
        /// Arguments go to the base constructor by position, so their order must match the base's
        /// parameter order exactly.
        /// </summary>
        public AbSubscriptionGiraffeExperiment(IExperimentVariants<AbSubscriptionGiraffeExperimentVariants> experimentVariants,
            ICroupier<AbSubscriptionGiraffeExperimentVariants> croupier, IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<AbSubscriptionGiraffeExperimentVariants> variantConverter,
            IStorageKeyProvider storageKeyProvider, bool isFinished) : base(experimentVariants, croupier, registryBasedVariantStorage,
            variantConverter, storageKeyProvider, isFinished)
        {
        }


    }
}
