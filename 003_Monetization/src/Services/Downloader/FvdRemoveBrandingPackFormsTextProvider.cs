/*
 * Supplies the fixed localized strings for the remove-branding offer's purchase form,
 * pack-installed window and payment and reactivation dialogs, read once from the resource classes
 * in the constructor. One instance implements four text-provider interfaces, so the same object
 * can serve each of those dialogs. The header, installed-window, payment, reactivation and
 * subscription-plan strings are the same ones the premium pack providers use; only the purchase
 * body top and bottom lines differ.
 */
using Common;
using Monetization.Services.TextProviders;

namespace Monetization.Services.Downloader
{
    using Monetization.Resources;

    public class FvdRemoveBrandingPackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider, IPaymentsButtonTextProvider, IPackFormsHeaderTextProvider
    {
        public FvdRemoveBrandingPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            // The top and bottom body lines are the branding-specific ones, while the header above
            // still uses the premium pack install string.
            PurchaseBodyTopText = Monetization.FVDRemoveBranding;
            PurchaseBodyBottom = Monetization.FVDBuyRemoveBrandingPack;

            // The confirmation after purchase reuses the premium pack installed wording, so
            // editing those resources changes this dialog as well.
            PackInstalledWindowText = Monetization.FVDPremiumPackWasInstalledSuccessfully;
            PackInstalledWindowTitle = Monetization.FVDPremiumPackInstalled;
            PackInstalledButtonText = DravotoCommon.OK;

            PayPalButtonText = Monetization.PayPalButtonText;
            FastspringButtonText = Monetization.FastspringButtonText;
            ReactivationButtonText = DravotoCommon.ReactivateButton;
            ReactivationSuccessTitleText = DravotoCommon.ReactivateSuccessTitle;
            ReactivationSuccessText = DravotoCommon.ReactivateSuccessText;
            ReactivationFailedTitleText = DravotoCommon.ReactivateFailedTitle;
            ReactivationFailedText = DravotoCommon.ReactivateFailedText;

            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
        }

        public string PackInstalledWindowTitle { get; }

        public string PackInstalledWindowText { get; }

        public string PackInstalledButtonText { get; }

        public string PurchaseHeader { get; }

        public string PurchaseBodyTopText { get; }

        public string PurchaseBodyBottom { get; }

        public string PayPalButtonText { get; }
        
        public string FastspringButtonText { get; }
        
        public string ReactivationButtonText { get; }
        
        public string ReactivationSuccessTitleText { get; }
        
        public string ReactivationSuccessText { get; }
        
        public string ReactivationFailedTitleText { get; }
        
        public string ReactivationFailedText { get; }

        public string PurchaseBodyDescriptionText { get; }

        public string PurchaseBodyAdditionalDescriptionText { get; }
    }
}
