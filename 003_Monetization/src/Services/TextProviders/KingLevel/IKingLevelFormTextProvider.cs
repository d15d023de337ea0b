/*
 * Texts for the king level purchase form: header, payment labels, a king pack header, a subheader
 * split into three parts, and a feature list. It declares its own header and button members rather
 * than inheriting the shared provider interfaces.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.KingLevel
{
    public interface IKingLevelFormTextProvider
    {
        string PurchaseHeader { get; }
        string PayPalButtonText { get; }
        string FastspringButtonText { get; }

        string KingPackHeader { get; }
        string KingPackSubheaderPart1 { get; }
        string KingPackSubheaderPart2 { get; }
        string KingPackSubheaderPart3 { get; }
        List<string> KingPackFeatures { get; }
    }
}
