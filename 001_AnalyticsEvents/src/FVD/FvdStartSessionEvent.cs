/*
 * Copies a map of experiment names to variants into a list of SettedVariant pairs and exposes them
 * as Parameters, an object with a single list property.
 */
using System.Collections.Generic;
using Analytics.Events.Common;

namespace Analytics.Events.FVD
{
    public class FvdStartSessionEvent : IEvent
    {
        private readonly List<RollExperimentEvent.SettedVariant> _list = new List<RollExperimentEvent.SettedVariant>();

        /// <summary>
        /// A new anonymous wrapper is created on each read, but every wrapper refers to the same
        /// underlying list.
        /// </summary>
        public object Parameters => new
        {
            list = _list
        };

        public FvdStartSessionEvent(Dictionary<string, string> settedVariants)
        {
            foreach (var settedVariant in settedVariants)
            {
                _list.Add(new RollExperimentEvent.SettedVariant(settedVariant.Key, settedVariant.Value));
            }
        }
    }
}
