/*
 * Two values used as the type argument of DummyRemoteExperiment.
 */
namespace Toggling.Experiments.DummyRemoteExperiment {
    public enum DummyRemoteExperimentVariant {
        NewOffer,
        Standart
    }
}
