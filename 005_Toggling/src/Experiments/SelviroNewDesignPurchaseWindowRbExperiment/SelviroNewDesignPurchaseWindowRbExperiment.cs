/*
 * Pairs a two-state variant enum with an experiment class over it. The class declares no members
 * beyond a constructor that forwards every argument to the generic Experiment base, so all
 * behavior comes from that base.
 */
namespace Toggling.Experiments.SelviroNewDesignPurchaseWindowRbExperiment
{
    /// <summary>
    /// The member order sets the numeric values: Enabled is 0 and the default, and Disabled is 1.
    /// </summary>
    public enum SelviroNewDesignPurchaseWindowRbExperimentVariants
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// The generic arguments fix both the type of the variants source and the variant enum that the
    /// base Experiment works with.
    /// </summary>
    public class SelviroNewDesignPurchaseWindowRbExperiment : Experiment<IExperimentVariants<SelviroNewDesignPurchaseWindowRbExperimentVariants>, SelviroNewDesignPurchaseWindowRbExperimentVariants>
    {
        /// <summary>
        /// Adds nothing over Experiment; the separate type lets the registry and storage key
        /// provider tell it apart from SelviroNewDesignRbExperiment.
        /// </summary>
        public SelviroNewDesignPurchaseWindowRbExperiment(IExperimentVariants<SelviroNewDesignPurchaseWindowRbExperimentVariants> experimentVariants,
            ICroupier<SelviroNewDesignPurchaseWindowRbExperimentVariants> croupier, IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<SelviroNewDesignPurchaseWindowRbExperimentVariants> variantConverter,
            IStorageKeyProvider storageKeyProvider, bool isFinished) : base(experimentVariants, croupier, registryBasedVariantStorage,
            variantConverter, storageKeyProvider, isFinished)
        {
        }


    }
}
