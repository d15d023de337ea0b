/*
 * Read-only header, body and button texts for the gift screen.
 */
namespace Monetization.Services.TextProviders
{
    public interface IGiftTextProvider
    {
        string GiftHeaderText { get; }
        string GiftBodyText { get; }
        string GiftButtonText { get; }
    }
}
