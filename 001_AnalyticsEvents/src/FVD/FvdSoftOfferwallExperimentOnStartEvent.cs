/*
 * Records the soft-offerwall experiment variant passed to the constructor and exposes it read-only
 * as ExperimentVariant, so the value cannot be reassigned later.
 */
using Toggling.Experiments;
using FvdSoftOfferwallExperiment = Toggling.Experiments.FvdSoftOfferwallExperiment;

namespace Analytics.Events.FVD
{
    public class FvdSoftOfferwallExperimentOnStartEvent : IEvent
    {
        public FvdSoftOfferwallExperimentOnStartEvent(FvdSoftOfferwallExperiment.FvdSoftOfferwallExperimentVariants experimentVariant)
        {
            ExperimentVariant = experimentVariant;
        }

        public FvdSoftOfferwallExperiment.FvdSoftOfferwallExperimentVariants ExperimentVariant { get; }
    }
}
