/*
 * Holds experiments and lets callers fetch one by its type, with a variant type attached, or list
 * all of them.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
	public interface IAvailableExperimentsRegistry
	{
		void Add<TExperiment>(TExperiment experiment) where TExperiment : IExperiment;
		IExperiment<TVariant> Get<TExperiment, TVariant>() where TExperiment : IExperiment<TVariant>;
		/// <summary>
		/// Same lookup as above, but the caller also passes an experiment of the requested type.
		/// </summary>
		IExperiment<TVariant> Get<TExperiment, TVariant>(TExperiment defaultIfNotFound) where TExperiment : IExperiment<TVariant>;

		IEnumerable<IExperiment> All();
	}
}
