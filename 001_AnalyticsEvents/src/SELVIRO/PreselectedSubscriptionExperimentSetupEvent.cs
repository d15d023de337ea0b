/*
 * Event carrying the PreselectedSubscription experiment variant, taken by the constructor and
 * exposed through a get-only property afterwards.
 */
using Toggling.Experiments.PreselectedSubscription;

namespace Analytics.Events.SELVIRO
{
    public class PreselectedSubscriptionExperimentSetupEvent : IEvent
    {
        public PreselectedSubscriptionExperimentVariants Variant { get; }

        public PreselectedSubscriptionExperimentSetupEvent(PreselectedSubscriptionExperimentVariants experimentVariant)
        {
            Variant = experimentVariant;
        }
    }
}
