/*
 * Event carrying a RemoveBrandingInApp variant for the conversion button click, stored by the
 * constructor and read-only afterwards.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentConvertionButtonClickedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }
        public InAppExperimentConvertionButtonClickedEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
