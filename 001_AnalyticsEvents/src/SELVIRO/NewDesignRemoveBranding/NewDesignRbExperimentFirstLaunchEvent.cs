/*
 * Immutable event holding the experiment variant passed at construction; the variant enum comes
 * from the toggling experiments namespace.
 */
using Toggling.Experiments.SelviroNewDesignRbExperiment;

namespace Analytics.Events.SELVIRO.NewDesignRemoveBranding {
    public class NewDesignRbExperimentFirstLaunchEvent : IEvent {
        public NewDesignRbExperimentFirstLaunchEvent(SelviroNewDesignRbExperimentVariants experimentVariant) {
            ExperimentVariant = experimentVariant;
        }

        public SelviroNewDesignRbExperimentVariants ExperimentVariant { get; }
    }
}
