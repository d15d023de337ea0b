/*
 * Event joining a RemoveBrandingInApp variant with the wizard session Guid that IWizardSessionId
 * exposes; the constructor takes them in that order, and both stay fixed.
 */
using System;
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingShowPurchaseMenuEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public Guid WizardSessionId { get; }

        public InAppExperimentRemoveBrandingShowPurchaseMenuEvent(RemoveBrandingInAppExperimentVariants experimentVariant, Guid wizardSessionId)
        {
            Variant = experimentVariant;
            WizardSessionId = wizardSessionId;
        }
    }
}
