/*
 * Two values used as the type argument of AaExperiment.
 */
namespace Toggling.Experiments.AaExperiment {
    public enum AaExperimentVariants {
        Variant_1, Variant_2
    }
}
