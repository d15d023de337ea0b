/*
 * Event recording the RemoveBrandingInApp variant when the purchase form closes; the constructor
 * sets it, and no setter exists to change it.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingClosePurchaseFormEvent: IEvent
    {
        public InAppExperimentRemoveBrandingClosePurchaseFormEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }

        public RemoveBrandingInAppExperimentVariants Variant { get; }
    }
}
