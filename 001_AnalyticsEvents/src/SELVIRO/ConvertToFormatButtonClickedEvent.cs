/*
 * Event recording a RemoveBrandingInApp variant for a convert-to-format click; the variant is set
 * only through the constructor.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class ConvertToFormatButtonClickedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public ConvertToFormatButtonClickedEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
