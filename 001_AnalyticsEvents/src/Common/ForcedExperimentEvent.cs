/*
 * Records an experiment name and variant, reusing RollExperimentEvent.SettedVariant so that
 * Parameters has the same shape in both events.
 */
using Analytics.Events.Common;

namespace Analytics.Events.Common
{
    public class ForcedExperimentEvent : IEvent
    {
        public RollExperimentEvent.SettedVariant Parameters { get; }

        public ForcedExperimentEvent(string experimentName, string experimentVariant)
        {
            Parameters = new RollExperimentEvent.SettedVariant(experimentName, experimentVariant);
        }
    }
}
