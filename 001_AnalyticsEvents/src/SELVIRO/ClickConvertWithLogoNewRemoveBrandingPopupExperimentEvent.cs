/*
 * Stores the remove-branding popup design experiment variant given to the constructor. The value
 * is exposed read-only as Variant and cannot be changed after creation.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    public class ClickConvertWithLogoNewRemoveBrandingPopupExperimentEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant Variant { get; }

        public ClickConvertWithLogoNewRemoveBrandingPopupExperimentEvent(NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant designExperimentVariant)
        {
            Variant = designExperimentVariant;
        }
    }
}
