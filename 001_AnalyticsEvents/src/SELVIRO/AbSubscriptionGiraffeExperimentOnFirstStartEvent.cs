/*
 * Records the subscription experiment variant passed to the constructor as an enum value. The
 * value is exposed read-only through Variant and cannot be changed after the event is created.
 */
using Toggling.Experiments;
using AbSubscriptionGiraffeExperiment = Toggling.Experiments.AbSubscriptionGiraffeExperiment;

namespace Analytics.Events.SELVIRO
{
    public class AbSubscriptionGiraffeExperimentOnFirstStartEvent : IEvent
    {
        public AbSubscriptionGiraffeExperimentOnFirstStartEvent(AbSubscriptionGiraffeExperiment.AbSubscriptionGiraffeExperimentVariants variant)
        {
            Variant = variant;
        }

        public AbSubscriptionGiraffeExperiment.AbSubscriptionGiraffeExperimentVariants Variant { get; }
    }
}
