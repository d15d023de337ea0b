/*
 * Pairs a remove-branding popup design experiment variant with an offer-type string.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingPopupExperimentFastspringPaymentButtonClickEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant DesignExperimentVariant { get; }

        public string OfferType { get; }

        /// <summary>
        /// Both values are taken as given and exposed through get-only properties, so they are
        /// fixed for the lifetime of the event.
        /// </summary>
        public RemoveBrandingPopupExperimentFastspringPaymentButtonClickEvent(NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant designExperimentVariant, string offerType)
        {
            DesignExperimentVariant = designExperimentVariant;
            OfferType = offerType;
        }
    }
}
