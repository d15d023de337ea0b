/*
 * An event that records which design variant of the NewRemoveBrandingPopupExperiment applied on
 * first start. The value comes from that experiment's nested enum type, which the alias directive
 * lets the code name in short form.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The variant is stored unchanged and is read-only afterwards.
    /// </summary>
    public class RemoveBrandingPopupExperimentOnFirstStartEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant Variant { get; }

        public RemoveBrandingPopupExperimentOnFirstStartEvent(NewRemoveBrandingPopupExperiment
            .RemoveBrandingPopupDesignExperimentVariant variant)
        {
            Variant = variant;
        }
    }
}
