/*
 * Immutable IEvent holding one experiment-variant string, set by the constructor and exposed
 * read-only.
 */
using Analytics;
using Toggling;

namespace Analytics.Events.SELVIRO
{
    public class ExperimentSinglePaymentButtonEvent : IEvent
    {
        public string ExperimentVariant { get; }
        public ExperimentSinglePaymentButtonEvent(string experimentVariant)
        {
            ExperimentVariant = experimentVariant;
        }
    }
}
