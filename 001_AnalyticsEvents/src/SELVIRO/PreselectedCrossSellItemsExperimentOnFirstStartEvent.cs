using Toggling.Experiments;
using PreselectedCrossSellItemsExperiment = Toggling.Experiments.PreselectedCrossSellItemsExperiment;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Records the preselected cross-sell experiment variant passed to the constructor. It is
    /// exposed read-only through Variant, so the value stays fixed for the event's lifetime.
    /// </summary>
    public class PreselectedCrossSellItemsExperimentOnFirstStartEvent : IEvent
    {
        public PreselectedCrossSellItemsExperimentOnFirstStartEvent(PreselectedCrossSellItemsExperiment.PreselectedCrossSellItemsExperimentVariant variant)
        {
            this.Variant = variant;
        }

        public PreselectedCrossSellItemsExperiment.PreselectedCrossSellItemsExperimentVariant Variant { get; }
    }
}
