/*
 * Gives the remove-branding in-app payment title, read from localized resources on each access.
 */
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class RemoveBrandingInAppPaymentTextProvider : IInAppPaymentTextProvider
   {
      public string Title => LocalizationResources.SELVIROInstallDravotoVideoConverterRemoveBrandingPack;
   }
}
