/*
 * Declares a two-state variant enum and an experiment class that uses it. The class has only a
 * constructor, which forwards every argument to the generic Experiment base.
 */
namespace Toggling.Experiments.SelviroNewDesignRbExperiment
{
    /// <summary>
    /// Enabled is listed first, so it is 0 and the default value of this enum.
    /// </summary>
    public enum SelviroNewDesignRbExperimentVariants
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// The type arguments bind the base Experiment to this enum and to its variants source.
    /// </summary>
    public  class SelviroNewDesignRbExperiment : Experiment<IExperimentVariants<SelviroNewDesignRbExperimentVariants>, SelviroNewDesignRbExperimentVariants>
    {
        /// <summary>
        /// Arguments go to the base by position, so this order must stay in step with the base
        /// constructor.
        /// </summary>
        public SelviroNewDesignRbExperiment(IExperimentVariants<SelviroNewDesignRbExperimentVariants> experimentVariants,
            ICroupier<SelviroNewDesignRbExperimentVariants> croupier, IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<SelviroNewDesignRbExperimentVariants> variantConverter,
            IStorageKeyProvider storageKeyProvider, bool isFinished) : base(experimentVariants, croupier, registryBasedVariantStorage,
            variantConverter, storageKeyProvider, isFinished)
        {
        }


    }
}
