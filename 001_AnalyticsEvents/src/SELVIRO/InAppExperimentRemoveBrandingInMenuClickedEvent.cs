/*
 * Event holding the RemoveBrandingInApp variant for an in-menu click, fixed at construction with a
 * get-only property.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingInMenuClickedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public InAppExperimentRemoveBrandingInMenuClickedEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
