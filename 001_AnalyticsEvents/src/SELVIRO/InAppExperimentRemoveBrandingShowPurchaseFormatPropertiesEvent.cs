/*
 * Event that pairs a RemoveBrandingInApp variant with a wizard session Guid exposed through
 * IWizardSessionId; the constructor takes the variant first, and neither value can change
 * afterwards.
 */
using System;
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingShowPurchaseFormatPropertiesEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public Guid WizardSessionId { get; }

        public InAppExperimentRemoveBrandingShowPurchaseFormatPropertiesEvent(RemoveBrandingInAppExperimentVariants experimentVariant, Guid wizardSessionId)
        {
            Variant = experimentVariant;
            WizardSessionId = wizardSessionId;
        }
    }
}
