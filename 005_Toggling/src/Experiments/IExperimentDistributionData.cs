/*
 * Remote description of an experiment: its name, an optional forced variant name and weighted
 * variants.
 */
namespace Toggling.Experiments
{
    public interface IExperimentDistributionData<out T> where T : IExperimentVariantsData
    {
        string ForcedVariantName { get; }
        string Name { get; }
        T[] VariantModels { get; }

    }

}
