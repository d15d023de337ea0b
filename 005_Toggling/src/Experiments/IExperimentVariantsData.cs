/*
 * One named variant with an integer weight, as used in VariantModels.
 */
namespace Toggling.Experiments
{
    public interface IExperimentVariantsData
    {
        string Name { get; }
        int Weight { get; }
    }

}
