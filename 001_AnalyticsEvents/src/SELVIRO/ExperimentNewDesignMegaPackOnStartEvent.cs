/*
 * Event holding a NewDesignMegaPack experiment variant, assigned once in the constructor and
 * read-only afterwards.
 */
using Toggling.Experiments.NewDesignMegaPack;

namespace Analytics.Events.SELVIRO
{
    public class ExperimentNewDesignMegaPackOnStartEvent : IEvent
    {
        public NewDesignMegaPackExperimentVariants Variant { get; }

        public ExperimentNewDesignMegaPackOnStartEvent(NewDesignMegaPackExperimentVariants variant)
        {
            Variant = variant;
        }
    }
}
