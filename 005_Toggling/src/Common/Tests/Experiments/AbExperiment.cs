/*
 * A/B experiment over AbVariants and AbExperimentValues that adds nothing to the generic
 * Experiment. The base constructor does all variant selection, storage and rerolling.
 */
using Toggling.Experiments;

namespace Common.Tests.Experiments
{
    public class AbExperiment : Experiment<AbVariants, AbExperimentValues>
    {
        public AbExperiment(AbVariants variants, ICroupier<AbExperimentValues> croupier, IVariantStorage storage, IVariantsStringConverter<AbExperimentValues> converter, IStorageKeyProvider storageKeyProvider, bool isFinished = false) : base(variants, croupier, storage, converter, storageKeyProvider, isFinished)
        {
        }
    }
}
