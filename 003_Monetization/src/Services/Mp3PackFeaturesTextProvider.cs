/*
 * Supplies the mp3 pack feature title and a four-item feature list, read once from localized
 * resources at construction.
 */
using System.Collections.Generic;
using Monetization.Services.TextProviders;
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class Mp3PackFeaturesTextProvider : IPackFeaturesTextProvider
   {
      #region constructor

      public Mp3PackFeaturesTextProvider()
      {
         ExtraFeaturesTitle = LocalizationResources.SELVIROMp3PackExtraFeaturesTitle;
         // Reuses the gold pack feature strings in plain order, without the column interleaving of
         // the new-design mega pack list.
         PackFeatures = new List<string>()
         {
            LocalizationResources.SELVIROGoldPackFeature1,
            LocalizationResources.SELVIROGoldPackFeature2,
            LocalizationResources.SELVIROGoldPackFeature3,
            LocalizationResources.SELVIROGoldPackFeature4,
         };
      }

      #endregion

      #region properties

      public string ExtraFeaturesTitle { get; }
      public List<string> PackFeatures { get; }

      #endregion
   }
}
