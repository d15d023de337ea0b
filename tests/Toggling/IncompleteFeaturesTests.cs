/*
 * Checks the process-wide toggle registries `IncompleteFeatures` and `Configuration`. Adding the
 * same type twice throws `ArgumentException`, a type never added reports disabled, and `GetReport`
 * lists features in insertion order. xUnit builds a new test-class instance for each test, so each
 * constructor clears its registry before every test.
 */
using System;
using Toggling;
using Xunit;

namespace Tests.Toggling
{
    // IncompleteFeatures is process-wide: its tests run in one collection and start empty.
    [Collection("IncompleteFeatures")]
    public class IncompleteFeaturesTests
    {
        /// <summary>
        /// Runs before each test, so features added by an earlier test do not count.
        /// </summary>
        public IncompleteFeaturesTests() => IncompleteFeatures.Clear();

        [Fact]
        public void FeatureTheCommandLineDoesNotNameStaysOff()
        {
            // The test host's own command line does not name the feature (tests/Example runs the
            // example with one named).
            IncompleteFeatures.Add(new CrashFeature());

            Assert.False(IncompleteFeatures.IsEnabled<CrashFeature>());
        }

        [Fact]
        public void RegistryRules()
        {
            IncompleteFeatures.Add(new AlwaysEnabledIncompleteFeature());
            IncompleteFeatures.Add(new AlwaysDisabledIncompleteFeature());

            Assert.True(IncompleteFeatures.IsEnabled<AlwaysEnabledIncompleteFeature>());
            // `FunnelsFeature` was never added, so it reads as disabled.
            Assert.False(IncompleteFeatures.IsEnabled<FunnelsFeature>());
            Assert.Throws<ArgumentException>(() => IncompleteFeatures.Add(new AlwaysEnabledIncompleteFeature()));
            // One line per feature, each ending in `\n`, in the order they were added.
            Assert.Equal("Toggling.AlwaysEnabledIncompleteFeature is enabled\nToggling.AlwaysDisabledIncompleteFeature is disabled\n",
                IncompleteFeatures.GetReport());
        }
    }

    [Collection("Configuration")]
    public class ConfigurationTests
    {
        /// <summary>
        /// Same per-test reset for the configuration registry.
        /// </summary>
        public ConfigurationTests() => Configuration.Clear();

        [Fact]
        public void ToggleIsSwitchedFromSettings()
        {
            // The constructor argument sets each toggle's state.
            Configuration.Add(new FreeFvdConfigToggle(true));
            Configuration.Add(new BigDataConfigToggle(false));

            Assert.True(Configuration.IsEnabled<FreeFvdConfigToggle>());
            Assert.False(Configuration.IsEnabled<BigDataConfigToggle>());
            // A toggle never added reads as disabled.
            Assert.False(Configuration.IsEnabled<DecelerationConfigToggle>());
            // A second toggle of the same type throws, even with a different value.
            Assert.Throws<ArgumentException>(() => Configuration.Add(new FreeFvdConfigToggle(false)));
        }
    }
}
