/*
 * Branding-popup design experiment that only forwards its dependencies to the base Experiment,
 * which selects, stores or restores the variant while constructing. Its storage key comes from the
 * provider by this class's type. isFinished true forces a reroll on every construction.
 */
namespace Toggling.Experiments.NewRemoveBrandingPopupExperiment
{
    public class RemoveBrandingPopupExperiment: Experiment<IExperimentVariants<RemoveBrandingPopupDesignExperimentVariant>, RemoveBrandingPopupDesignExperimentVariant>
    {
        public RemoveBrandingPopupExperiment(
            IExperimentVariants<RemoveBrandingPopupDesignExperimentVariant> experimentVariants,
            ICroupier<RemoveBrandingPopupDesignExperimentVariant> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<RemoveBrandingPopupDesignExperimentVariant> variantConverter,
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
