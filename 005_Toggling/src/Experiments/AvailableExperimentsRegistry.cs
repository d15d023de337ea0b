/*
 * Holds one experiment instance per concrete runtime type and hands it out by type argument. Add
 * keys by experiment.GetType(), while Get looks up typeof(TExperiment). A lookup therefore hits
 * only when TExperiment is the exact registered class, not a base class or interface.
 */
using System;
using System.Collections.Generic;

namespace Toggling.Experiments 
{
    public class AvailableExperimentsRegistry : IAvailableExperimentsRegistry
    {
        private readonly Dictionary<Type, IExperiment> _storage = new Dictionary<Type, IExperiment>();

        public void Add<TExperiment>(TExperiment experiment) where TExperiment : IExperiment
        {
            // Adding a second instance of the same runtime type throws from Dictionary.Add.
            _storage.Add(experiment.GetType(), experiment);
        }

        public IExperiment<TVariant> Get<TExperiment, TVariant>() where TExperiment : IExperiment<TVariant>
        {
            if (_storage.TryGetValue(typeof(TExperiment), out var experiment))
            {
                return (TExperiment)experiment;
            }
            throw new KeyNotFoundException(typeof(TExperiment).Name);
        }

        /// <summary>
        /// Returns the given fallback instead of throwing when no experiment of that exact type was
        /// added.
        /// </summary>
        public IExperiment<TVariant> Get<TExperiment, TVariant>(TExperiment defaultIfNotFound) where TExperiment : IExperiment<TVariant>
        {
            if (_storage.TryGetValue(typeof(TExperiment), out var experiment))
            {
                return (TExperiment)experiment;
            }
            return defaultIfNotFound;
        }

        public IEnumerable<IExperiment> All()
        {
            // Live view of the dictionary's values, so experiments added later also appear.
            return _storage.Values;
        }
    }
}
