/*
 * Records a single-payment-button experiment variant together with a wizard session Guid. The Guid
 * is exposed through IWizardSessionId, the same interface implemented by the other offer and form
 * events that carry a session id, so that id can be read without knowing the concrete event type.
 */
using System;
using Analytics.Events.FVD;
using Toggling.Experiments;
using FvdSinglePaymentButtonExperiment = Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Analytics.Events.FVD
{
    public class ShowDiscountOfferWithSinglePaymentButtonExperimentEvent : IEvent, IWizardSessionId
    {
        public FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants SinglePaymentButtonExperimentVariant { get; }

        public Guid WizardSessionId { get; }

        public ShowDiscountOfferWithSinglePaymentButtonExperimentEvent(
            FvdSinglePaymentButtonExperiment.SinglePaymentButtonExperimentVariants singlePaymentButtonExperimentVariant,
            Guid wizardSession)
        {
            SinglePaymentButtonExperimentVariant = singlePaymentButtonExperimentVariant;
            WizardSessionId = wizardSession;
        }
    }
}
