/*
 * Gives the read-only pack name, pack offer and offer text for a discount offer.
 */
namespace Monetization.Services
{
    public interface IDiscountOfferTextProvider
    {
        string PackName { get; }
        string PackOffer { get; }
        string OfferText { get; }
    }
}
