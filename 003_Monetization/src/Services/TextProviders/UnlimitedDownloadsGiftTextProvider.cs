/*
 * Supplies IGiftTextProvider with the gift popup's header, body and button texts, each read from
 * the Monetization resources once, at construction.
 */
namespace Monetization.Services.TextProviders
{
    public class UnlimitedDownloadsGiftTextProvider : IGiftTextProvider
    {
        public string GiftHeaderText { get; } = Resources.Monetization.FVDUnlimitedDownloadsGiftHeaderText;
        public string GiftBodyText { get; } = Resources.Monetization.FVDUnlimitedDownloadsGiftBodyText;
        public string GiftButtonText { get; } = Resources.Monetization.FVDUnlimitedDownloadsGiftButtonText;
    }
}
