/*
 * Pairs a determination status string with an elapsed TimeSpan. Both values are supplied to the
 * constructor and are read-only afterwards.
 */
using System;

namespace Analytics.Events.FVD
{
    public class RemoteExperimentDeterminationEvent : IEvent
    {
        public RemoteExperimentDeterminationEvent(
            string determinationStatus,
            TimeSpan timerElapsed)
        {
            DeterminationStatus = determinationStatus;
            TimerElapsed = timerElapsed;
        }

        public string DeterminationStatus { get; }

        public TimeSpan TimerElapsed { get; }
    }
}
