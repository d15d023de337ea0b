/*
 * Soft-offerwall experiment whose constructor only forwards to the base Experiment, keyed in
 * storage by this class's type. An extension method maps its variants to lowercase analytics
 * labels.
 */
namespace Toggling.Experiments.FvdSoftOfferwallExperiment
{
    public class FvdSoftOfferwallExperiment: Experiment<IExperimentVariants<FvdSoftOfferwallExperimentVariants>, FvdSoftOfferwallExperimentVariants>
    {
        public FvdSoftOfferwallExperiment(
            IExperimentVariants<FvdSoftOfferwallExperimentVariants> experimentVariants,
            ICroupier<FvdSoftOfferwallExperimentVariants> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<FvdSoftOfferwallExperimentVariants> variantConverter,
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
    
    public static class FvdSoftOfferwallExperimentVariantsExtensions
    {
        /// <summary>
        /// Only Enabled maps to "enabled"; Disabled and any other value, including an integer cast
        /// to no defined member, report "disabled".
        /// </summary>
        public static string ToAnalyticsString(this FvdSoftOfferwallExperimentVariants variant)
        {
            switch (variant)
            {
                case FvdSoftOfferwallExperimentVariants.Enabled:
                    return "enabled";
                case FvdSoftOfferwallExperimentVariants.Disabled:
                default:
                    return "disabled";
            }
        }
    }
}
