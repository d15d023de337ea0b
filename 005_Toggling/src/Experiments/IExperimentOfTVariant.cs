/*
 * Adds the chosen variant to IExperiment; TVariant appears only as output.
 */
namespace Toggling.Experiments
{
    public interface IExperiment<out TVariant> : IExperiment
    {
        TVariant Variant { get; }
    }

}
