using System.Collections.Generic;

namespace Toggling.Experiments
{
	/// <summary>
	/// Fetches distribution data for the named experiments; params accepts any number of names,
	/// including none.
	/// </summary>
	public interface IRemoteExperimentsProvider<T> where T : IExperimentVariantsData
	{
		IList<IExperimentDistributionData<T>> GetDistributions(params string[] experimentNames);
	}
}
