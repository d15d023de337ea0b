/*
 * Cross-sell preselection experiment that only forwards its dependencies to the base Experiment,
 * which chooses, stores or restores the variant in its constructor. Its storage key comes from the
 * provider by this class's type. isFinished true forces a reroll every time.
 */
namespace Toggling.Experiments.PreselectedCrossSellItemsExperiment
{
    public class PreselectedCrossSellItemsExperiment: Experiment<IExperimentVariants<PreselectedCrossSellItemsExperimentVariant>, PreselectedCrossSellItemsExperimentVariant>
    {
        public PreselectedCrossSellItemsExperiment(
            IExperimentVariants<PreselectedCrossSellItemsExperimentVariant> experimentVariants,
            ICroupier<PreselectedCrossSellItemsExperimentVariant> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<PreselectedCrossSellItemsExperimentVariant> variantConverter,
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
