namespace Toggling.Experiments.DummyRemoteExperiment {
    /// <summary>
    /// Receives weights and the finished flag from the remote factory. It reads its storage key
    /// from the key provider rather than a constant. The completion-state storage it is handed has
    /// no place in the base experiment, whose finished flag stands for it.
    /// </summary>
    public class DummyRemoteExperiment :
        Experiment<IExperimentVariants<DummyRemoteExperimentVariant>,
            DummyRemoteExperimentVariant> {
        public DummyRemoteExperiment(IExperimentVariants<DummyRemoteExperimentVariant> experimentVariants,
            ICroupier<DummyRemoteExperimentVariant> croupier,
            IExperimentVariantStorage registryBasedVariantStorage,
            IExperimentCompletionStateStorage registryBasedCompletedExperimentStorage,
            IVariantsStringConverter<DummyRemoteExperimentVariant> variantConverter,
            IStorageKeyProvider storageKeyProvider,
            bool isFinished) :
            base(experimentVariants,
                croupier,
                registryBasedVariantStorage,
                variantConverter,
                storageKeyProvider,
                isFinished) { }
    }
}
