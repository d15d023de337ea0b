/*
 * Event recording the RemoveBrandingInApp variant at experiment setup; the constructor stores it,
 * and no setter can replace it.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingInAppExperimentSetupEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public RemoveBrandingInAppExperimentSetupEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
