/*
 * Mega pack in-app title, taken from the purchase header resource on each access.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public class MegaPackInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title
        {
            get { return Resources.Monetization.SELVIROMegaPackPurchaseHeader; }
        }
    }
}
