using Toggling.Experiments;
using AaExperiment = Toggling.Experiments.AaExperiment;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Carries only the chosen A/A experiment variant; nothing else is recorded with the roll-out
    /// report.
    /// </summary>
    public class AaExperimentRolledOutEvent : IEvent // To denote the event concerned with the reporting of roll-out status of our Aa Experiments
    {
        /// <summary>
        /// Public mutable field, set once by the constructor.
        /// </summary>
        public AaExperiment.AaExperimentVariants ExperimentVariant;

        public AaExperimentRolledOutEvent(AaExperiment.AaExperimentVariants aaExperimentVariant)
        {
            ExperimentVariant = aaExperimentVariant;
        }
    }
}
