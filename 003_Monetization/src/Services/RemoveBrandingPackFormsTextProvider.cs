/*
 * Supplies every text for the remove-branding pack purchase and installed windows through both the
 * forms and installed-text interfaces. Each value is read once from localized resources in the
 * constructor and held in a getter-only property. Apart from the header, body and installed texts,
 * it sets the same resources as the mp3 and mega pack providers.
 */
using Monetization.Services.TextProviders;
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class RemoveBrandingPackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider
   {
      #region constructor

      public RemoveBrandingPackFormsTextProvider()
      {
         // Same resource as RemoveBrandingInAppPaymentTextProvider.Title, but captured once here
         // instead of read on each access.
         PurchaseHeader           = LocalizationResources.SELVIROInstallDravotoVideoConverterRemoveBrandingPack;
         PurchaseBodyTopText      = LocalizationResources.SELVIRORemoveBrandingPack;
         PurchaseBodyBottom       = LocalizationResources.SELVIROBuyDravotoRemoveBrandingPack;
         PackInstalledWindowTitle = LocalizationResources.SELVIRORemoveBrandingPackInstalled;
         PackInstalledWindowText  = LocalizationResources.SELVIRORemoveBrandingPackWasInstalledSuccessfully;
         // Shared OK text from Common resources, as in the mp3 provider.
         PackInstalledButtonText  = Common.DravotoCommon.OK;

         // The duration and payment button labels are common to all pack providers.
         PackDurationOneYearText   = LocalizationResources.LabelLimitOneYear;
         PackDurationUnlimitedText = LocalizationResources.LabelLimitUnlimited;
         PayPalButtonText          = LocalizationResources.PayPalButtonText;
         FastspringButtonText      = LocalizationResources.FastspringButtonText;

         // Reactivation texts come from the shared Common resources, so they are the same across
         // packs.
         ReactivationButtonText       = Common.DravotoCommon.ReactivateButton;
         ReactivationSuccessTitleText = Common.DravotoCommon.ReactivateSuccessTitle;
         ReactivationSuccessText      = Common.DravotoCommon.ReactivateSuccessText;
         ReactivationFailedTitleText  = Common.DravotoCommon.ReactivateFailedTitle;
         ReactivationFailedText       = Common.DravotoCommon.ReactivateFailedText;
         // Subscription-plan rows shared with the other pack providers.
         PurchaseBodyDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextSecondRow;
      }

      #endregion

      #region properties

      /// <summary>
      /// Getter-only; the values never change after construction.
      /// </summary>
      public string PurchaseHeader { get; }
      public string PurchaseBodyTopText { get; }
      public string PurchaseBodyBottom { get; }
      public string PackInstalledWindowTitle { get; }
      public string PackInstalledWindowText { get; }
      public string PackInstalledButtonText { get; }
      public string PackDurationOneYearText { get; }
      public string PackDurationUnlimitedText { get; }
      public string PayPalButtonText { get; }
      public string FastspringButtonText { get; }
      public string ReactivationButtonText { get; }
      public string ReactivationSuccessTitleText { get; }
      public string ReactivationSuccessText { get; }
      public string ReactivationFailedTitleText { get; }
      public string ReactivationFailedText { get; }
      public string PurchaseBodyDescriptionText { get; }
      public string PurchaseBodyAdditionalDescriptionText { get; }

      #endregion
   }
}
