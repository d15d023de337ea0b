/*
 * Holds a soft-offerwall experiment variant. Unlike most events here, ExperimentVariant has a
 * public setter, so the value can be changed after construction.
 */
using Toggling.Experiments;
using FvdSoftOfferwallExperiment = Toggling.Experiments.FvdSoftOfferwallExperiment;

namespace Analytics.Events.FVD
{
    public class FvdShowPurchaseWithOfferwall : IEvent
    {
        public FvdShowPurchaseWithOfferwall(FvdSoftOfferwallExperiment.FvdSoftOfferwallExperimentVariants variant)
        {
            ExperimentVariant = variant;
        }

        public FvdSoftOfferwallExperiment.FvdSoftOfferwallExperimentVariants ExperimentVariant { get; set; }
    }
}
