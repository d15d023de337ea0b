/*
 * Supplies the fixed localized strings for the conversion offer's purchase form, pack-installed
 * window, payment and reactivation buttons and messages, and subscription-plan rows, reading each
 * from the resource classes once in the constructor. One instance implements four text-provider
 * interfaces, so a single object can be handed to each dialog that needs any of these strings. It
 * matches PremiumPackFormsTextProvider except for the top body text, which is the conversion
 * wording.
 */
using Common;
using Monetization.Services.TextProviders;

namespace Monetization.Services.Downloader
{
    using Monetization.Resources;

    public class ConversionPremiumPackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider, IPaymentsButtonTextProvider, IPackFormsHeaderTextProvider
    {
        public ConversionPremiumPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            // Only this line sets this provider apart from PremiumPackFormsTextProvider; the
            // header and bottom text are the same premium pack strings.
            PurchaseBodyTopText = Monetization.FVDConvertToMp3AndAvi;
            PurchaseBodyBottom = Monetization.FVDBuyDravotoPremiumPack;

            PackInstalledWindowText = Monetization.FVDPremiumPackWasInstalledSuccessfully;
            PackInstalledWindowTitle = Monetization.FVDPremiumPackInstalled;
            // Confirmation, payment and reactivation wording comes from DravotoCommon, so
            // changing it there affects every dialog that shares those keys.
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

        /// <summary>
        /// Get-only auto properties can be assigned only in the constructor, so each string stays
        /// whatever the resource member returned when the instance was built.
        /// </summary>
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
