/*
 * Event coupling a RemoveBrandingInApp variant with a wizard session Guid published through
 * IWizardSessionId; both arrive in the constructor, variant first, and have no setters.
 */
using System;
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingShowPurchaseNotificationPopupEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public Guid WizardSessionId { get; }

        public InAppExperimentRemoveBrandingShowPurchaseNotificationPopupEvent(RemoveBrandingInAppExperimentVariants experimentVariant, Guid wizardSessionId)
        {
            Variant = experimentVariant;
            WizardSessionId = wizardSessionId;
        }
    }
}
