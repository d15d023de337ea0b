/*
 * Non-generic base, so All() can return experiments whatever their variant type.
 */
namespace Toggling.Experiments
{
    public interface IExperiment
    {
        bool IsFirstLaunched { get; }
        bool IsFinished { get; }
    }
}
