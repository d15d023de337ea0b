/*
 * Three values used as the type argument of AbcSelviroExperiment.
 */
namespace Toggling.Experiments.AbcSelviroExperiment {
    public enum AbcSelviroExperimentVariants {
        Paid, Preselected, Subscription
    }
}
