/*
 * An event recording how long a determination took and whether it ended in Success or Fail. Both
 * values are fixed at construction.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class PayabilityRateDeterminationEvent : IEvent
    {
        public enum DeterminationStatus
        {
            Success,
            Fail
        }

        public PayabilityRateDeterminationEvent(TimeSpan elapsed, DeterminationStatus determinationStatus)
        {
            Elapsed = elapsed;
            Status = determinationStatus;
        }

        public TimeSpan Elapsed { get; }
        public DeterminationStatus Status { get; }
    }
}
