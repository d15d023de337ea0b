/*
 * Supplies every text for the mp3 pack purchase and installed windows through both the forms and
 * installed-text interfaces. Each value is read from localized resources once in the constructor
 * and kept in a getter-only property. The duration, payment button, reactivation and
 * subscription-plan texts use the same resources as the other pack form providers. Only the
 * header, body and installed texts are specific to this pack.
 */
using Monetization.Services.TextProviders;
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class Mp3PackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider
   {
      #region constructor

      public Mp3PackFormsTextProvider()
      {
         PurchaseHeader           = LocalizationResources.SELVIROInstallDravotoVideoConverterMp3Pack;
         PurchaseBodyTopText      = LocalizationResources.SELVIROMp3Pack;
         PurchaseBodyBottom       = LocalizationResources.SELVIROBuyDravotoMp3Pack;
         // The installed title and message reuse the gold pack strings rather than mp3-specific
         // ones.
         PackInstalledWindowTitle = LocalizationResources.SELVIROGoldPackInstalled;
         PackInstalledWindowText  = LocalizationResources.SELVIROGoldPackWasInstalledSuccessfully;
         // The installed window's button uses the shared OK text from Common resources.
         PackInstalledButtonText  = Common.DravotoCommon.OK;

         // These are the same duration and payment labels as the other pack providers, so a change
         // in those resources affects all of them.
         PackDurationOneYearText   = LocalizationResources.LabelLimitOneYear;
         PackDurationUnlimitedText = LocalizationResources.LabelLimitUnlimited;
         PayPalButtonText          = LocalizationResources.PayPalButtonText;
         FastspringButtonText      = LocalizationResources.FastspringButtonText;

         ReactivationButtonText       = Common.DravotoCommon.ReactivateButton;
         ReactivationSuccessTitleText = Common.DravotoCommon.ReactivateSuccessTitle;
         ReactivationSuccessText      = Common.DravotoCommon.ReactivateSuccessText;
         ReactivationFailedTitleText  = Common.DravotoCommon.ReactivateFailedTitle;
         ReactivationFailedText       = Common.DravotoCommon.ReactivateFailedText;
         PurchaseBodyDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextSecondRow;
      }

      #endregion

      #region properties

      /// <summary>
      /// Getter-only; the values stay as they were captured at construction.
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
