using System.Collections.Generic;

namespace Monetization.Services.TextProviders.KingLevel
{
    /// <summary>
    /// Texts for the King level offer on the Fvd side. KingPackHeader is shared with Selviro, while the
    /// subheaders and features are Fvd-specific.
    /// </summary>
    public class FvdKingLevelFormsTextProvider : IKingLevelFormTextProvider
    {
        public FvdKingLevelFormsTextProvider()
        {
            PurchaseHeader = Resources.Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            KingPackHeader = Resources.Monetization.KingPackHeader;
            KingPackSubheaderPart1 = Resources.Monetization.FvdKingPackSubheaderPart1;
            KingPackSubheaderPart2 = Resources.Monetization.FvdKingPackSubheaderPart2;
            KingPackSubheaderPart3 = Resources.Monetization.FvdKingPackSubheaderPart3;
            // Holds four features in this order, one fewer than the Selviro list.
            KingPackFeatures = new List<string>
            {
                Resources.Monetization.FvdKingPackFeature1,
                Resources.Monetization.FvdKingPackFeature2,
                Resources.Monetization.FvdKingPackFeature3,
                Resources.Monetization.FvdKingPackFeature4
            };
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
