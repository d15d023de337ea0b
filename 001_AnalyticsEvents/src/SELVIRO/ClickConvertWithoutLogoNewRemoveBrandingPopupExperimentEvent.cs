/*
 * Records the remove-branding popup design experiment variant passed in at construction. It is
 * exposed through the get-only Variant property, so it cannot be reassigned afterwards.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    public class ClickConvertWithoutLogoNewRemoveBrandingPopupExperimentEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant Variant { get; }

        public ClickConvertWithoutLogoNewRemoveBrandingPopupExperimentEvent(NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant designExperimentVariant)
        {
            Variant = designExperimentVariant;
        }
    }
}
