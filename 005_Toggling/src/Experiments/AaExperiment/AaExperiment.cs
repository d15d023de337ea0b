/*
 * Binds AaExperimentVariants to the generic experiment base, adding the constant key
 * "aaExperiment" to the injected collaborators it forwards unchanged.
 */
namespace Toggling.Experiments.AaExperiment {
    public class AaExperiment : Experiment<IExperimentVariants<AaExperimentVariants>, AaExperimentVariants> {
        private const string StorageKey = "aaExperiment";

        public AaExperiment(IExperimentVariants<AaExperimentVariants> variants,
            ICroupier<AaExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<AaExperimentVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
