/*
 * Checks how experiments pick and keep variants. A croupier draws a variant by weight, and the
 * experiment stores it as text under a key. A later instance using the same storage reuses that
 * value, unless the experiment is finished or the stored text no longer names a variant.
 * `RemoteExperimentFactoryBase` builds an experiment from server weights, and a forced variant
 * overrides both storage and draw and marks the experiment finished. `Keys` maps experiment types
 * to the storage keys the assertions read.
 */
using System;
using System.Collections.Generic;
using Common.Tests.Experiments;
using Toggling.Experiments;
using Toggling.Experiments.FvdSoftOfferwallExperiment;
using Toggling.Experiments.ToTvExperiment;
using Xunit;

namespace Tests.Toggling
{
    public class ExperimentTests
    {
        private static readonly StorageKeyProvider Keys = new StorageKeyProvider(new Dictionary<Type, string>
        {
            { typeof(AbExperiment), "ab" },
            { typeof(FvdSoftOfferwallExperiment), "softOfferwall" }
        });

        /// <summary>
        /// The croupier has one entry, the winner with weight 1, so every fresh draw gives
        /// `winner`. That makes a fresh draw easy to tell from a reused stored value.
        /// </summary>
        private static AbExperiment Ab(MemoryVariantStorage storage, AbExperimentValues winner, bool isFinished = false) =>
            new AbExperiment(new AbVariants(),
                new EngagedCroupier<AbExperimentValues>(new Dictionary<AbExperimentValues, int> { { winner, 1 } }, new OrdinaryRandom()),
                storage, new AbVariantsConverter(), Keys, isFinished);

        [Fact]
        public void VariantIsPickedByWeightKeptAndRegistered()
        {
            var storage = new MemoryVariantStorage();
            // Enabled weighs 0 and Disabled 5, so the draw can only give Disabled.
            var croupier = new EngagedCroupier<ToTvExperimentVariants>(
                new Dictionary<ToTvExperimentVariants, int> { { ToTvExperimentVariants.Enabled, 0 }, { ToTvExperimentVariants.Disabled, 5 } },
                new OrdinaryRandom());

            var first = new ToTvExperiment(new ExperimentVariants<ToTvExperimentVariants>(), croupier, storage, new VariantConverter<ToTvExperimentVariants>());
            // This instance uses a fair croupier, but the stored value from `first` decides its
            // variant. So it is not a first launch.
            var again = new ToTvExperiment(new ExperimentVariants<ToTvExperimentVariants>(), new FairCroupier<ToTvExperimentVariants>(), storage, new VariantConverter<ToTvExperimentVariants>());
            var registry = new AvailableExperimentsRegistry();
            registry.Add(again);

            Assert.Equal(ToTvExperimentVariants.Disabled, first.Variant);
            Assert.True(first.IsFirstLaunched);
            Assert.Equal("Disabled", storage["toTvButton"]);
            Assert.Equal(ToTvExperimentVariants.Disabled, registry.Get<ToTvExperiment, ToTvExperimentVariants>().Variant);
            Assert.False(registry.Get<ToTvExperiment, ToTvExperimentVariants>().IsFirstLaunched);
        }

        [Fact]
        public void WeightedDrawCoversOneToTheSumOfWeights()
        {
            var weights = new Dictionary<string, int> { { "A", 30 }, { "B", 70 } };
            var variants = new[] { "A", "B" };

            // The weights 30 and 70 sum to 100. Draws 0 and 29 fall in A's first 30, and draws 30
            // and 99 fall in B's 70.
            Assert.Equal("A", new EngagedCroupier<string>(weights, new FixedRandom(0)).RollTheDice(variants));
            Assert.Equal("A", new EngagedCroupier<string>(weights, new FixedRandom(29)).RollTheDice(variants));
            Assert.Equal("B", new EngagedCroupier<string>(weights, new FixedRandom(30)).RollTheDice(variants));
            var last = new FixedRandom(99);
            Assert.Equal("B", new EngagedCroupier<string>(weights, last).RollTheDice(variants));
            // The croupier asked the random source for an upper bound equal to the sum of the
            // weights.
            Assert.Equal(100, last.Max);
        }

        [Fact]
        public void StoredVariantIsReusedUnlessFinishedOrUnreadable()
        {
            var storage = new MemoryVariantStorage();
            // The first experiment draws A and stores it under `ab`.
            Ab(storage, AbExperimentValues.A);

            // The winner B is ignored, because A is already stored.
            var reused = Ab(storage, AbExperimentValues.B);
            Assert.Equal(AbExperimentValues.A, reused.Variant);
            Assert.False(reused.IsFirstLaunched);

            // A finished experiment ignores storage, takes the croupier's B, and overwrites the
            // stored value.
            var finished = Ab(storage, AbExperimentValues.B, isFinished: true);
            Assert.Equal(AbExperimentValues.B, finished.Variant);
            Assert.True(finished.IsFinished);
            Assert.Equal("B", storage["ab"]);

            // `Renamed` names no variant, so the next experiment draws again and stores A.
            storage["ab"] = "Renamed";
            Assert.Equal(AbExperimentValues.A, Ab(storage, AbExperimentValues.A).Variant);
            Assert.Equal("A", storage["ab"]);
        }

        // What a host writes to build an experiment from the server's weights.
        private class SoftOfferwallFactory : RemoteExperimentFactoryBase<FvdSoftOfferwallExperimentVariants>
        {
            public SoftOfferwallFactory(IVariantStorage storage, IExperimentDistributionData<IExperimentVariantsData> data)
                : base(storage, data, Keys) { }

            /// <summary>
            /// This is the hook the base class calls, with the croupier it built from the server
            /// data.
            /// </summary>
            protected override IExperiment<FvdSoftOfferwallExperimentVariants> CreateExperiment(
                IExperimentVariants<FvdSoftOfferwallExperimentVariants> experimentVariants, ICroupier<FvdSoftOfferwallExperimentVariants> croupier,
                IVariantStorage registryBasedVariantStorage, IVariantsStringConverter<FvdSoftOfferwallExperimentVariants> variantConverter,
                IStorageKeyProvider storageKeyProvider, bool isFinished) =>
                new FvdSoftOfferwallExperiment(experimentVariants, croupier, registryBasedVariantStorage, variantConverter, storageKeyProvider, isFinished);
        }

        [Fact]
        public void RemoteFactoryUsesServerWeights()
        {
            var storage = new MemoryVariantStorage();
            // Enabled has weight 0, and `Gone` names no enum member. The test expects Disabled, so
            // neither of them may be drawn.
            var data = new DistributionData
            {
                VariantModels = new IExperimentVariantsData[]
                {
                    new VariantData { Name = "Enabled", Weight = 0 }, new VariantData { Name = "Disabled", Weight = 3 }, new VariantData { Name = "Gone", Weight = 9 }
                }
            };

            var experiment = new SoftOfferwallFactory(storage, data).GetExperiment();

            Assert.Equal(FvdSoftOfferwallExperimentVariants.Disabled, experiment.Variant);
            Assert.False(experiment.IsFinished);
            Assert.Equal("Disabled", storage["softOfferwall"]);
        }

        [Fact]
        public void ForcedVariantOverridesStoredOneAndFinishesTheExperiment()
        {
            // Disabled is already stored. The forced Enabled must override it and be written back.
            var storage = new MemoryVariantStorage { { "softOfferwall", "Disabled" } };
            var data = new DistributionData
            {
                ForcedVariantName = "Enabled",
                VariantModels = new IExperimentVariantsData[] { new VariantData { Name = "Disabled", Weight = 1 } }
            };

            var experiment = new SoftOfferwallFactory(storage, data).GetExperiment();

            Assert.Equal(FvdSoftOfferwallExperimentVariants.Enabled, experiment.Variant);
            Assert.True(experiment.IsFinished);
            Assert.Equal("Enabled", storage["softOfferwall"]);
        }
    }
}
