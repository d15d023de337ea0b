/*
 * Gives a title and a list of feature strings for a pack.
 */
using System.Collections.Generic;

namespace Monetization.Services
{
    public interface IPackFeaturesTextProvider
    {
        string ExtraFeaturesTitle { get; }
        List<string>  PackFeatures { get; } 
    }
}
