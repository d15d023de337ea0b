/*
 * King level in-app title; it reads the same resource string as the Gold pack.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public class KingLevelInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title
        {
            get { return Resources.Monetization.SELVIROInstallDravotoVideoConverterGoldPack; }
        }
    }
}
