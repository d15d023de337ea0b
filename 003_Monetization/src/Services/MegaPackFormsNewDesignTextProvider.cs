/*
 * Supplies every text for the new-design mega pack purchase and installed windows, serving both
 * the forms and installed-text interfaces from one object. Each value is read from localized
 * resources once in the constructor and held in a getter-only property, so later reads return the
 * same strings. Most strings come from this module's resources, while the installed-button and
 * reactivation texts come from the shared Common resources.
 */
using Monetization.Services.TextProviders;
using LocalizationResources = Monetization.Resources.Monetization;

namespace Monetization.Services
{
   public class MegaPackFormsNewDesignTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider
   {
      #region constructor

      public MegaPackFormsNewDesignTextProvider()
      {
         PurchaseHeader = LocalizationResources.SELVIROMegaPackPurchaseHeader;
         PurchaseBodyTopText = LocalizationResources.SELVIROMegaPackNewDesignPurchaseBodyTop;
         // The bottom body text is the two resource parts joined with no separator, so any spacing
         // must be inside the resources.
         PurchaseBodyBottom = LocalizationResources.SELVIROMegaPackNewDesignPurchaseBodyBottomFirstPart + LocalizationResources.SELVIROMegaPackNewDesignPurchaseBodyBottomLastPart;
         PackInstalledWindowText = LocalizationResources.SELVIROMegaPackInstalledWindowText;
         PackInstalledWindowTitle = LocalizationResources.SELVIROMegaPackInstalledWindowTitle;
         // Unlike the mp3 and remove-branding providers, whose button shows the shared OK text,
         // this uses a dedicated mega pack success label.
         PackInstalledButtonText = Common.DravotoCommon.MegaPackInstalledSuccessButton;

         PackDurationOneYearText = LocalizationResources.LabelLimitOneYear;
         PackDurationUnlimitedText = LocalizationResources.LabelLimitUnlimited;
         PayPalButtonText = LocalizationResources.PayPalButtonText;
         FastspringButtonText = LocalizationResources.FastspringButtonText;

         ReactivationButtonText = Common.DravotoCommon.ReactivateButton;
         ReactivationSuccessTitleText = Common.DravotoCommon.ReactivateSuccessTitle;
         ReactivationSuccessText = Common.DravotoCommon.ReactivateSuccessText;
         ReactivationFailedTitleText = Common.DravotoCommon.ReactivateFailedTitle;
         ReactivationFailedText = Common.DravotoCommon.ReactivateFailedText;
         // The two subscription-plan rows are shared with the other pack form providers.
         PurchaseBodyDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = LocalizationResources.ChooseSubscriptionPlanTextSecondRow;
      }

      #endregion

      #region properties

      /// <summary>
      /// Getter-only auto-properties, assigned only in the constructor.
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
