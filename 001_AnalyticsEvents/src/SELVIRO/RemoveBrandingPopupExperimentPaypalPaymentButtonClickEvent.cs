/*
 * Records a remove-branding popup design experiment variant together with an offer-type string.
 * Both are set by the constructor and exposed read-only, so neither value can change after the
 * event is built.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingPopupExperimentPaypalPaymentButtonClickEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant DesignExperimentVariant { get; }
        public string OfferType { get; }

        public RemoveBrandingPopupExperimentPaypalPaymentButtonClickEvent(NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant designExperimentVariant, string offerType)
        {
            DesignExperimentVariant = designExperimentVariant;
            OfferType = offerType;
        }
    }
}
