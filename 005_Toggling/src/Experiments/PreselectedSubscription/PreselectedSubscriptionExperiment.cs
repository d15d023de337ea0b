/*
 * Specializes the generic experiment base for PreselectedSubscriptionExperimentVariants; the
 * constructor forwards its four injected collaborators and adds the constant key
 * "preselectedSubscription", so the class holds no state of its own.
 */
namespace Toggling.Experiments.PreselectedSubscription {
    public class PreselectedSubscriptionExperiment : Experiment<IExperimentVariants<PreselectedSubscriptionExperimentVariants>,
        PreselectedSubscriptionExperimentVariants> {
        private const string StorageKey = "preselectedSubscription";

        public PreselectedSubscriptionExperiment(IExperimentVariants<PreselectedSubscriptionExperimentVariants> variants,
            ICroupier<PreselectedSubscriptionExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<PreselectedSubscriptionExperimentVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
