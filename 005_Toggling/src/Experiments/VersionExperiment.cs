/*
 * Wraps another experiment and forwards Variant, IsFirstLaunched and IsFinished to it. It adds a
 * Version string that subclasses supply through ExtractVersion, plus an abstract FullNameCase
 * name.
 */
using System;

namespace Toggling.Experiments {
    public abstract class VersionExperiment<TVariant> : IExperiment<TVariant> {
        protected readonly IExperimentVariantStorage RegistryBasedVariantStorage;

        private readonly IExperiment<TVariant> _wrappedExperiment;

        private string _version;

        public abstract string FullNameCase { get; }

        protected VersionExperiment(IExperimentVariantStorage registryBasedVariantStorage, IExperiment<TVariant> wrappedExperiment) {
            RegistryBasedVariantStorage = registryBasedVariantStorage;
            _wrappedExperiment = wrappedExperiment;
        }

        protected abstract string ExtractVersion();

        public TVariant Variant => _wrappedExperiment.Variant;
        public bool IsFirstLaunched => _wrappedExperiment.IsFirstLaunched;
        public bool IsFinished => _wrappedExperiment.IsFinished;
        /// <summary>
        /// ExtractVersion runs on the first read and its result is cached. A null result is not
        /// cached, so ExtractVersion runs again on the next read.
        /// </summary>
        public string Version => _version ?? (_version = ExtractVersion());
    }
}
