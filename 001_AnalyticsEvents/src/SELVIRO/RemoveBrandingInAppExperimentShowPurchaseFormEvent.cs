/*
 * Event linking a RemoveBrandingInApp variant to a wizard session Guid via IWizardSessionId; the
 * constructor assigns both, variant first, and neither can change afterwards.
 */
using System;
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingInAppExperimentShowPurchaseFormEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingInAppExperimentShowPurchaseFormEvent(
            RemoveBrandingInAppExperimentVariants variant,
            Guid wizardSessionId)
        {
            Variant = variant;
            WizardSessionId = wizardSessionId;
        }

        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public Guid WizardSessionId { get; }
    }
}
