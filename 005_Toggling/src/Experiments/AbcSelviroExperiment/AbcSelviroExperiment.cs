/*
 * Ties AbcSelviroExperimentVariants to the generic experiment base; the constructor adds only the
 * constant key "abcSelviroExperiment" to the four collaborators it forwards.
 */
namespace Toggling.Experiments.AbcSelviroExperiment {
    public class AbcSelviroExperiment : Experiment<IExperimentVariants<AbcSelviroExperimentVariants>, AbcSelviroExperimentVariants> {
        /// <summary>
        /// Passed to the base constructor as its last argument.
        /// </summary>
        private const string StorageKey = "abcSelviroExperiment";

        public AbcSelviroExperiment(IExperimentVariants<AbcSelviroExperimentVariants> variants,
            ICroupier<AbcSelviroExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<AbcSelviroExperimentVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
