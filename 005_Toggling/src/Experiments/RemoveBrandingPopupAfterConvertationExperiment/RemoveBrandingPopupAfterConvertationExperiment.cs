namespace Toggling.Experiments.RemoveBrandingPopupAfterConvertationExperiment
{
    /// <summary>
    /// Key comes from the provider by this type. When isFinished is true, the variant is rerolled
    /// on each construction.
    /// </summary>
    public class RemoveBrandingPopupAfterConvertationExperiment: Experiment<IExperimentVariants<RemoveBrandingPopupAfterConvertationExperimentVariant>, RemoveBrandingPopupAfterConvertationExperimentVariant>
    {
        public RemoveBrandingPopupAfterConvertationExperiment(
            IExperimentVariants<RemoveBrandingPopupAfterConvertationExperimentVariant> experimentVariants,
            ICroupier<RemoveBrandingPopupAfterConvertationExperimentVariant> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<RemoveBrandingPopupAfterConvertationExperimentVariant> variantConverter,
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
