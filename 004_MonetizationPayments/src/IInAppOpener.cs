/*
 * Opens a payment link in-app for a given pack and offer type.
 */
namespace Monetization.Payments
{
    public interface IInAppOpener
    {
        void OpenInApp(string paymentLink, PackType packType, OfferType offerType);
    }
}
