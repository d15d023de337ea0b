using System.Collections.Generic;

namespace Toggling.Experiments
{
    /// <summary>
    /// Maps each variant to an integer value; dictionary keys allow one entry per variant.
    /// </summary>
    public interface IExperimentVariantsDistrbutionProvider<T>
    {
        IDictionary<T, int> ExperimentDistribution();
    }    
}
