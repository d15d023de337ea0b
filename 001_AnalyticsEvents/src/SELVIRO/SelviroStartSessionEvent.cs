/*
 * An event that carries the experiment variants set for a session and the time the event was
 * created, as given by the caller.
 */
using System;
using System.Collections.Generic;
using Analytics.Events.Common;

namespace Analytics.Events.SELVIRO
{
    public class SelviroStartSessionEvent : IEvent, IEventWithCreationDateTime
    {
        /// <summary>
        /// Built once in the constructor. Parameters hands out this same list, not a copy.
        /// </summary>
        private readonly List<RollExperimentEvent.SettedVariant> _list = new List<RollExperimentEvent.SettedVariant>();

        public SelviroStartSessionEvent(Dictionary<string, string> settedVariants, DateTime creationDateTime)
        {
            // Each dictionary pair becomes one SettedVariant, in dictionary enumeration order, so
            // later changes to the dictionary do not affect the event. A null dictionary throws in
            // foreach.
            foreach (var pair in settedVariants)
            {
                _list.Add(new RollExperimentEvent.SettedVariant(pair.Key, pair.Value));
            }
            CreationDateTime = creationDateTime;
        }

        public object Parameters => new
        {
            experimentsAndVariants = _list
        };

        public DateTime CreationDateTime { get; }
    }
}
