namespace Toggling.Experiments.RemoveBrandingInApp {
    public class RemoveBrandingInAppExperiment : Experiment<IExperimentVariants<RemoveBrandingInAppExperimentVariants>, RemoveBrandingInAppExperimentVariants> {
        /// <summary>
        /// Existing users' assigned variants are read from storage under this key, so changing it
        /// re-randomizes them.
        /// </summary>
        private const string StorageKey = "removeBrandingInApp";

        public RemoveBrandingInAppExperiment(IExperimentVariants<RemoveBrandingInAppExperimentVariants> variants,
            ICroupier<RemoveBrandingInAppExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<RemoveBrandingInAppExperimentVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
