/*
 * Supplies the Selviro King level offer texts: headers, a three-part subheader, a feature list and
 * the two payment button captions, all read from resources when the object is built.
 */
using System.Collections.Generic;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.KingLevel
{
    /// <summary>
    /// Texts for the King level offer on the Selviro side. The purchase header uses the same resource
    /// as the Gold pack in-app title.
    /// </summary>
    public class SelviroKingLevelFormsTextProvider : IKingLevelFormTextProvider
    {
        /// <summary>
        /// The three subheader parts stay separate strings and are not joined here.
        /// </summary>
        public SelviroKingLevelFormsTextProvider()
        {
            PurchaseHeader = Resources.Monetization.SELVIROInstallDravotoVideoConverterGoldPack;
            KingPackHeader = Resources.Monetization.KingPackHeader;
            KingPackSubheaderPart1 = Resources.Monetization.SelviroKingPackSubheaderPart1;
            KingPackSubheaderPart2 = Resources.Monetization.SelviroKingPackSubheaderPart2;
            KingPackSubheaderPart3 = Resources.Monetization.SelviroKingPackSubheaderPart3;
            // Five features in a fixed order, one more than the Fvd list. Each instance builds its
            // own List; the private setter blocks reassignment but not changes to the list's
            // contents through the getter.
            KingPackFeatures = new List<string>
            {
                Resources.Monetization.SelviroKingPackFeature1,
                Resources.Monetization.SelviroKingPackFeature2,
                Resources.Monetization.SelviroKingPackFeature3,
                Resources.Monetization.SelviroKingPackFeature4,
                Resources.Monetization.SelviroKingPackFeature5,
            };
            // Button captions and KingPackHeader use the same resources as the Fvd provider, so
            // the two differ only in the purchase header, the subheaders and the features.
            PayPalButtonText = Resources.Monetization.PayPalButtonText;
            FastspringButtonText = Resources.Monetization.FastspringButtonText;
        }

        public string PurchaseHeader { get; private set; }
        public string KingPackHeader { get; private set; }
        public string KingPackSubheaderPart1 { get; private set; }
        public string KingPackSubheaderPart2 { get; private set; }
        public string KingPackSubheaderPart3 { get; private set; }
        public List<string> KingPackFeatures { get; private set; }
        public string PayPalButtonText { get; private set; }
        public string FastspringButtonText { get; private set; }
    }
}
