/*
 * Super sale pack in-app payment title, returned fresh from the resources on each Title read.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public class SuperSalePackInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title
        {
            get { return Resources.Monetization.SELVIROInstallDravotoVideoConverterSuperSalePack; }
        }
    }
}
