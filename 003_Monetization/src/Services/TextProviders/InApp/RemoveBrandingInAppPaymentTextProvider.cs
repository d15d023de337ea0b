/*
 * Remove branding pack in-app payment title, looked up from the resources on every Title read.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public class RemoveBrandingInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title
        {
            get { return Resources.Monetization.SELVIROInstallDravotoVideoConverterRemoveBrandingPack; }
        }
    }
}
