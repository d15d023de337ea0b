using System.Collections.Generic;

namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// Title and feature list for a pack's extra features section.
    /// </summary>
    public interface IPackFeaturesTextProvider
    {
        string ExtraFeaturesTitle { get; }
        List<string> PackFeatures { get; }
    }
}
