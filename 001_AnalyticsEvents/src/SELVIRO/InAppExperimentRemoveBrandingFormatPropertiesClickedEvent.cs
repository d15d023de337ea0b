/*
 * Event carrying the RemoveBrandingInApp variant for a format-properties click; the value comes
 * only from the constructor argument.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingFormatPropertiesClickedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public InAppExperimentRemoveBrandingFormatPropertiesClickedEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
