/*
 * In-memory test doubles for the experiment code. `MemoryVariantStorage` is a dictionary used as
 * variant storage. `FixedRandom` returns one set value and records the upper bound it was asked
 * for. `VariantData` and `DistributionData` hold server-style weights and a forced variant.
 * `PayabilityRateProvider` raises its result event from a thread-pool task, or its failure event
 * when the rate group is null.
 */
using System.Collections.Generic;
using Toggling.Experiments;
using Toggling.Experiments.PricesByPayabilityRateExperiment;

namespace Tests.Toggling
{
    // The host's variant storage (the registry in the programs), kept in memory.
    public class MemoryVariantStorage : Dictionary<string, string>, IExperimentVariantStorage
    {
        public void Save(string key, string value) => this[key] = value;
        /// <summary>
        /// The dictionary indexer throws `KeyNotFoundException` for a missing key, so a caller
        /// needs `ValueExists` first.
        /// </summary>
        public string Load(string key) => this[key];
        public bool ValueExists(string key) => ContainsKey(key);
    }

    public class FixedRandom : IRandom
    {
        private readonly int _value;
        public int Max { get; private set; }

        public FixedRandom(int value) => _value = value;

        public int Next(int min, int max)
        {
            Max = max;
            return _value;
        }
    }

    public class VariantData : IExperimentVariantsData
    {
        public string Name { get; set; }
        public int Weight { get; set; }
    }

    public class DistributionData : IExperimentDistributionData<IExperimentVariantsData>
    {
        /// <summary>
        /// When set, this variant name replaces any stored or drawn variant, as
        /// `ForcedVariantOverridesStoredOneAndFinishesTheExperiment` expects.
        /// </summary>
        public string ForcedVariantName { get; set; }
        public string Name { get; set; }
        public IExperimentVariantsData[] VariantModels { get; set; }
    }

    // Answers on another thread, as the host's rate service does.
    public class PayabilityRateProvider : IPayabilityRateProvider
    {
        private readonly string _rateGroup;
        public int Calls { get; private set; }

        public PayabilityRateProvider(string rateGroup) => _rateGroup = rateGroup;

        public event PayabilityRateEventHandler RateDetermined;
        public event PayabilityRateFailEventHandler RateDeterminationFailed;

        public void DetermineRateAsync()
        {
            // Counted on the caller's thread, before the task starts.
            Calls++;
            // The event fires on a thread-pool thread, so callers must wait for it. With no
            // subscriber, `?.` skips the call.
            System.Threading.Tasks.Task.Run(() =>
            {
                if (_rateGroup == null) RateDeterminationFailed?.Invoke();
                else RateDetermined?.Invoke(_rateGroup);
            });
        }
    }
}
