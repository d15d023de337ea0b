/*
 * Records an experiment name and the variant chosen for it, wrapped in the nested SettedVariant
 * pair and exposed as Parameters.
 */
namespace Analytics.Events.Common
{
    public class RollExperimentEvent : IEvent
    {
        public SettedVariant Parameters { get; }

        public RollExperimentEvent(string experimentName, string experimentVariant)
        {
            Parameters = new SettedVariant(experimentName, experimentVariant);
        }

        /// <summary>
        /// Immutable name and variant pair, also reused by ForcedExperimentEvent and
        /// FvdStartSessionEvent.
        /// </summary>
        public class SettedVariant
        {
            public string Name { get; }
            public string Variant { get; }

            public SettedVariant(string experimentName, string variantName)
            {
                Name = experimentName;
                Variant = variantName;
            }
        }
    }
}
