/*
 * Event implementing IEvent that records a selected AaExperimentVariants value, stored unchanged
 * by the constructor.
 */
using Analytics.Events;
using Toggling.Experiments;
using AaExperiment = Toggling.Experiments.AaExperiment;

namespace Analytics.Events.SELVIRO
{
    
    public class AaExperimentVarinatSelectedEvent : IEvent
    {
        /// <summary>
        /// Public and not readonly, so it can be reassigned after construction.
        /// </summary>
        public AaExperiment.AaExperimentVariants ExperimentVariant;
        
        public AaExperimentVarinatSelectedEvent(AaExperiment.AaExperimentVariants aaExperimentVariant)
        {
            ExperimentVariant = aaExperimentVariant;
        }
    }
}
