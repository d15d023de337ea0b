/*
 * Names pack sale messages for offer choices and already-have-key outcomes.
 */
namespace Monetization.Services
{
    public enum PackSaleMessage
    {
        OfferClosed,
        OfferPayPalClicked,
        OfferFastSpringClicked,
        OfferAlreadyHaveKeyClicked,
        AlreadyHaveKeyGetPack,
        AlreadyHaveKeyOk
    }
}
