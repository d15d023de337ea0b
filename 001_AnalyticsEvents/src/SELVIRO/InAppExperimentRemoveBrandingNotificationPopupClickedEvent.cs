/*
 * Event carrying the RemoveBrandingInApp variant for a notification popup click, stored once by
 * the constructor with no setter afterwards.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingNotificationPopupClickedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public InAppExperimentRemoveBrandingNotificationPopupClickedEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
