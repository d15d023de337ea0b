/*
 * Builds a single experiment; TVariant is out, so the interface is covariant.
 */
namespace Toggling.Experiments
{
    public interface IExperimentFactory<out TVariant>
    {
        IExperiment<TVariant> GetExperiment();

    }

}
