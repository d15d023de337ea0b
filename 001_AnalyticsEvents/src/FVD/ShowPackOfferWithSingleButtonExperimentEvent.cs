/*
 * Stores its experiment variant as a plain string instead of an enum, together with a wizard
 * session Guid exposed through IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVD
{
    public class ShowPackOfferWithSingleButtonExperimentEvent : IEvent, IWizardSessionId
    {
        public ShowPackOfferWithSingleButtonExperimentEvent(string experimentVariant,
                                                            Guid wizardSessionId)
        {
            ExperimentVariant = experimentVariant;
            WizardSessionId = wizardSessionId;
        }

        public string ExperimentVariant { get; }

        public Guid WizardSessionId { get; }
    }
}
