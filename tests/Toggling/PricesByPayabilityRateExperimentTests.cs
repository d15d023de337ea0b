/*
 * The experiment takes its variant from the rate group the provider reports, and stores it. A
 * later instance reads the stored value and never asks the provider. A failed rate lookup gives
 * `undefined`.
 */
using Toggling.Experiments.PricesByPayabilityRateExperiment;
using Xunit;

namespace Tests.Toggling
{
    public class PricesByPayabilityRateExperimentTests
    {
        [Fact]
        public void PriceGroupComesFromTheRateAndIsKept()
        {
            var storage = new MemoryVariantStorage();
            var experiment = new PricesByPayabilityRateExperiment(new PayabilityRateProvider("high"), storage);

            experiment.InitializeAsync();
            // The provider answers on another thread, so the test waits before reading the
            // variant.
            experiment.WaitForInitialization();

            Assert.Equal("high", experiment.Variant);
            Assert.True(experiment.IsFirstLaunched);

            var provider = new PayabilityRateProvider("low");
            var next = new PricesByPayabilityRateExperiment(provider, storage);
            // No wait is needed here, because the stored `high` is used. `Calls` stays 0, which
            // shows the provider was never asked.
            next.InitializeAsync();
            Assert.Equal("high", next.Variant);
            Assert.Equal(0, provider.Calls);
        }

        [Fact]
        public void FailedRateGivesUndefined()
        {
            var experiment = new PricesByPayabilityRateExperiment(new PayabilityRateProvider(null), new MemoryVariantStorage());

            experiment.InitializeAsync();
            experiment.WaitForInitialization();

            Assert.Equal("undefined", experiment.Variant);
        }
    }
}
