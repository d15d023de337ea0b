using Xunit;

// The toggle registries (Configuration, IncompleteFeatures) are process-wide, and many jobs
// read them: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
