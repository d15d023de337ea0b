namespace Toggling.Experiments.ToTvExperiment {
    public class ToTvExperiment : Experiment<IExperimentVariants<ToTvExperimentVariants>, ToTvExperimentVariants> {
        /// <summary>
        /// The stored assignment is kept under this key, so changing it loses existing users'
        /// variants.
        /// </summary>
        private const string StorageKey = "toTvButton";

        public ToTvExperiment(IExperimentVariants<ToTvExperimentVariants> variants,
            ICroupier<ToTvExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<ToTvExperimentVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
