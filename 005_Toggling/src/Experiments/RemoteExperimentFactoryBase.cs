/*
 * Builds an experiment from remote distribution data by turning variant names and weights into a
 * weighted croupier. ConvertFrom gives a forced variant name precedence over the weighted variant
 * list. GetExperiment falls back to equal weights over all enum members when that yields nothing.
 * Subclasses supply the concrete experiment in CreateExperiment. The same storage, key provider
 * and distribution data serve every experiment this factory creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments
{
    public abstract class RemoteExperimentFactoryBase<TVariant> : IExperimentFactory<TVariant> where TVariant : struct
    {
        private readonly IVariantStorage _registryBasedVariantStorage;
        private readonly IExperimentDistributionData<IExperimentVariantsData> _experimentDistributionData;
        private readonly IStorageKeyProvider _storageKeyProvider;

        protected RemoteExperimentFactoryBase(IVariantStorage registryBasedVariantStorage, IExperimentDistributionData<IExperimentVariantsData> experimentDistributionData, IStorageKeyProvider storageKeyProvider)
        {
            _registryBasedVariantStorage = registryBasedVariantStorage;
            _experimentDistributionData = experimentDistributionData;
            _storageKeyProvider = storageKeyProvider;
        }

        protected abstract IExperiment<TVariant> CreateExperiment(
            IExperimentVariants<TVariant> experimentVariants,
            ICroupier<TVariant> croupier,
            IVariantStorage registryBasedVariantStorage,
            IVariantsStringConverter<TVariant> variantConverter,
            IStorageKeyProvider storageKeyProvider,
            bool isFinished);
        
        public IExperiment<TVariant> GetExperiment()
        {
            var distributions = ConvertFrom(_experimentDistributionData);

            EngagedCroupier<TVariant> croupier;

            // Empty when the data is null, lists no parsable names, or forces an unknown name. For
            // example, a three-member enum then gets weight 100 for each member, a uniform third.
            // Non-empty weights that sum to zero make the croupier throw on its first roll.
            if (!distributions.Any())
            {
                distributions = new Dictionary<TVariant, int>();

                // Throws if TVariant is not an enum, since the struct constraint alone does not
                // guarantee one.
                var allVariants = new ExperimentVariants<TVariant>()
                    .GetValues();

                foreach (var variant in allVariants)
                {
                    distributions.Add(variant, 100);
                }
            }

            croupier = new EngagedCroupier<TVariant>(distributions, new OrdinaryRandom());

            // A valid forced variant marks the experiment finished, so it is rerolled from the
            // distribution every run, and with one entry the roll always yields that variant. An
            // invalid one leaves the experiment unfinished, so the uniform roll is kept.
            var isForced = !string.IsNullOrWhiteSpace(_experimentDistributionData?.ForcedVariantName)
                && Enum.TryParse(_experimentDistributionData.ForcedVariantName, out TVariant _);

            // New ExperimentVariants and VariantConverter instances are created on every call;
            // both throw if TVariant is not an enum.
            return CreateExperiment(
                new ExperimentVariants<TVariant>(),
                croupier,
                _registryBasedVariantStorage,
                new VariantConverter<TVariant>(),
                _storageKeyProvider,
                isForced);
        }

        private void AddDistributionItemIfNeeded(IDictionary<TVariant, int> distribution,
            IExperimentVariantsData data)
        {
            // Enum.TryParse is case-sensitive and also accepts numeric strings; unparsable names
            // are skipped, and a repeated name throws from Dictionary.Add.
            if (Enum.TryParse(data.Name, out TVariant variant))
            {
                distribution.Add(variant, data.Weight);
            }
        }

        private IDictionary<TVariant, int> ConvertFrom(
            IExperimentDistributionData<IExperimentVariantsData> experimentDistributionData)
        {
            var result = new Dictionary<TVariant, int>();

            // A forced name overrides the whole list: it becomes the only entry, with weight 100,
            // and VariantModels is never read.
            if (!string.IsNullOrWhiteSpace(experimentDistributionData?.ForcedVariantName))
            {
                if (Enum.TryParse(experimentDistributionData.ForcedVariantName, out TVariant variant))
                {
                    result.Add(variant, 100);
                }
                
                // An unparsable forced name also returns here, with an empty result, so
                // GetExperiment falls back to uniform weights.
                return result;
            }
            
            if (experimentDistributionData?.VariantModels == null)
            {
                return result;
            }

            foreach (var item in experimentDistributionData.VariantModels)
            {
                AddDistributionItemIfNeeded(result, item);
            }
            
            return result;
        }
    }
}
