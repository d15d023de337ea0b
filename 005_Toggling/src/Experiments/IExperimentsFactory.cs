using System.Collections.Generic;

namespace Toggling.Experiments
{
    /// <summary>
    /// Produces a sequence of experiment descriptions; TExperimentInfo is covariant.
    /// </summary>
    public interface IExperimentsFactory<out TExperimentInfo>
    {
        IEnumerable<TExperimentInfo> GetExperiments();
    }
}
