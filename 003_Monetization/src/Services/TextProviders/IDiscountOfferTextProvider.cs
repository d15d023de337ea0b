/*
 * Read-only texts for the discount offer: pack name, pack offer and offer text.
 */
namespace Monetization.Services.TextProviders
{
    public interface IDiscountOfferTextProvider
    {
        string PackName { get; }
        string PackOffer { get; }
        string OfferText { get; }
    }
}
