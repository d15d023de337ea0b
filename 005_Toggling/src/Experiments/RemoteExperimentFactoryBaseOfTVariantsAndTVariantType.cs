/*
 * Builds an experiment from distribution data. GetExperiment turns the data into a weight per
 * variant and falls back to equal weights when nothing usable is there. It then wraps the weights
 * in an EngagedCroupier, derives the finished flag, and hands everything to the subclass's
 * CreateExperiment. The two storages and the key provider are not read here and pass through
 * unchanged. Each call builds a new croupier, random source, variants object and converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments {
    public abstract class RemoteExperimentFactoryBase<TVariants, TVariantType> : IExperimentFactory<TVariantType>
        where TVariants : IExperimentVariants<TVariantType>
        where TVariantType : struct {
        private readonly IExperimentVariantStorage _registryBasedVariantStorage;
        private readonly IExperimentCompletionStateStorage _registryBasedCompletedExperimentStorage;
        /// <summary>
        /// This is the only injected dependency the factory reads itself; it may be null, and each
        /// access guards it with ?. or a prior null check.
        /// </summary>
        private readonly IExperimentDistributionData<IExperimentVariantsData> _experimentDistributionData;
        private readonly IStorageKeyProvider _storageKeyProvider;

        protected RemoteExperimentFactoryBase(IExperimentVariantStorage registryBasedVariantStorage,
            IExperimentCompletionStateStorage registryBasedCompletedExperimentStorage,
            IExperimentDistributionData<IExperimentVariantsData> experimentDistributionData,
            IStorageKeyProvider storageKeyProvider) {
            _registryBasedVariantStorage = registryBasedVariantStorage;
            _registryBasedCompletedExperimentStorage = registryBasedCompletedExperimentStorage;
            _experimentDistributionData = experimentDistributionData;
            _storageKeyProvider = storageKeyProvider;
        }

        public IExperiment<TVariantType> GetExperiment() {
            const int defaultWeight = 100;

            var distribution = ConvertFrom(_experimentDistributionData);

            // The result is empty when the data is null, when it has neither a forced variant nor
            // a list, or when no name parses. In that case each value from
            // ExperimentVariants.GetValues gets weight 100, so a two-value enum ends up with both
            // values at 100.
            if (!distribution.Any()) {
                distribution = new Dictionary<TVariantType, int>();
                var allVariants = new ExperimentVariants<TVariantType>().GetValues();

                foreach (var variant in allVariants) {
                    distribution.Add(variant, defaultWeight);
                }
            }

            var croupier = new EngagedCroupier<TVariantType>(distribution,
                new OrdinaryRandom());

            // Only a forced variant whose name parses marks the experiment finished; with an
            // unknown name the weights fall back and the roll is kept.
            var isFinished = _experimentDistributionData?.ForcedVariantData != null
                && Enum.TryParse(_experimentDistributionData.ForcedVariantData.Name, out TVariantType _);

            return CreateExperiment(new ExperimentVariants<TVariantType>(),
                croupier,
                _registryBasedVariantStorage,
                _registryBasedCompletedExperimentStorage,
                new VariantConverter<TVariantType>(),
                _storageKeyProvider,
                isFinished);
        }

        /// <summary>
        /// Implemented by subclasses to build the concrete experiment from the pieces GetExperiment
        /// assembled.
        /// </summary>
        protected abstract IExperiment<TVariantType> CreateExperiment(IExperimentVariants<TVariantType> experimentVariants,
            ICroupier<TVariantType> croupier,
            IExperimentVariantStorage registryBasedVariantStorage,
            IExperimentCompletionStateStorage registryBasedCompletedExperimentStorage,
            IVariantsStringConverter<TVariantType> variantConverter,
            IStorageKeyProvider storageKeyProvider,
            bool isFinished);

        private void AddDistributionItemIfNeeded(Dictionary<TVariantType, int> distribution,
            IExperimentVariantsData data) {
            // Names that don't parse as TVariantType are skipped, and matching is case-sensitive;
            // Enum.TryParse also accepts numeric text. A variant named twice makes Dictionary.Add
            // throw ArgumentException.
            if (Enum.TryParse(data.Name, out TVariantType variant)) {
                distribution.Add(variant, data.Weight);
            }
        }

        private IDictionary<TVariantType, int> ConvertFrom(
            IExperimentDistributionData<IExperimentVariantsData> experimentDistributionData) {
            var result = new Dictionary<TVariantType, int>();

            // A forced variant overrides the list: VariantModels is then ignored, and the result
            // holds at most that one variant with its remote weight.
            if (experimentDistributionData?.ForcedVariantData != null) {
                AddDistributionItemIfNeeded(result, experimentDistributionData.ForcedVariantData);
            } else if (experimentDistributionData?.VariantModels != null) {
                foreach (var element in experimentDistributionData.VariantModels) {
                    AddDistributionItemIfNeeded(result, element);
                }
            }

            return result;
        }
    }
}
