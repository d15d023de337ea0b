/*
 * Supplies the feature title and the eight-item feature list for the new-design mega pack, reading
 * each localized string once at construction.
 */
using System.Collections.Generic;
using Monetization.Services.TextProviders;
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class MegaPackFeaturesNewDesignTextProvider : IPackFeaturesTextProvider
   {
      #region constructor

      public MegaPackFeaturesNewDesignTextProvider()
      {
         ExtraFeaturesTitle = LocalizationResources.SELVIROMegaPackNewDesignExtraFeaturesTitle;
         // Stored pairwise, so the even indexes 0, 2, 4 and 6 hold features 1 to 4 and the odd
         // indexes 1, 3, 5 and 7 hold features 5 to 8; taking every other item from index 0 or 1
         // gives one column each.
         PackFeatures = new List<string>()
         {
            //split features to two columns - [1,5], [2,6], [3,7], [4,8]
            LocalizationResources.SELVIROMegaPackFeatureNewDesign1,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign5,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign2,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign6,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign3,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign7,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign4,
            LocalizationResources.SELVIROMegaPackFeatureNewDesign8
         };
      }

      #endregion

      #region properties

      public string ExtraFeaturesTitle { get; }

      /// <summary>
      /// The getter returns the same list instance on every read.
      /// </summary>
      public List<string> PackFeatures { get; }

      #endregion
   }
}
