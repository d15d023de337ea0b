/*
 * Builds the premium pack's feature title and feature lines from resources once, at construction.
 */
using System.Collections.Generic;
using Monetization.Services.TextProviders;

namespace Monetization.Services.Downloader
{
    using Monetization.Resources;

    public class PremiumPackFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public PremiumPackFeaturesTextProvider()
        {
            ExtraFeaturesTitle = Monetization.FVDPremiumPackSuperFeaturesTitle;
            // Entries run 1, 3, 2, 4 by resource name; each read returns this same List, so edits
            // made through it persist.
            PackFeatures = new List<string>()
            {
                Monetization.FVDPremiumPackFeature1,
                Monetization.FVDPremiumPackFeature3,
                Monetization.FVDPremiumPackFeature2,
                Monetization.FVDPremiumPackFeature4
            };
        }

        public string ExtraFeaturesTitle { get; }

        public List<string> PackFeatures { get; }
    }
}
