/*
 * Event tagged with a RemoveBrandingInApp experiment variant, which the constructor stores and
 * nothing can change afterwards.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class AddFileToSelviroEvent : IEvent
    {
        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public AddFileToSelviroEvent(RemoveBrandingInAppExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
