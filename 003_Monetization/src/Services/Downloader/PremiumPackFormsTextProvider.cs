/*
 * Supplies the fixed localized strings for the standard premium pack offer: the purchase form, the
 * pack-installed window, the payment and reactivation buttons and messages, and the
 * subscription-plan rows. Each string is read from the resource classes once, in the constructor,
 * and exposed through a get-only property. Implementing four text-provider interfaces lets one
 * instance serve every one of those dialogs.
 */
using Common;
using Monetization.Services.TextProviders;

namespace Monetization.Services.Downloader
{
    using Monetization.Resources;

    public class PremiumPackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider, IPaymentsButtonTextProvider, IPackFormsHeaderTextProvider
    {
        public PremiumPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            // The top body line is the only string here that differs from
            // ConversionPremiumPackFormsTextProvider.
            PurchaseBodyTopText = Monetization.FVDUpgradeToKingLevel;
            PurchaseBodyBottom = Monetization.FVDBuyDravotoPremiumPack;

            PackInstalledWindowText = Monetization.FVDPremiumPackWasInstalledSuccessfully;
            PackInstalledWindowTitle = Monetization.FVDPremiumPackInstalled;
            PackInstalledButtonText = DravotoCommon.OK;

            PayPalButtonText = Monetization.PayPalButtonText;
            FastspringButtonText = Monetization.FastspringButtonText;
            // Reactivation texts come from DravotoCommon and cover both outcomes, so success and
            // failure dialogs can be shown without further lookups.
            ReactivationButtonText = DravotoCommon.ReactivateButton;
            ReactivationSuccessTitleText = DravotoCommon.ReactivateSuccessTitle;
            ReactivationSuccessText = DravotoCommon.ReactivateSuccessText;
            ReactivationFailedTitleText = DravotoCommon.ReactivateFailedTitle;
            ReactivationFailedText = DravotoCommon.ReactivateFailedText;

            // The first and second subscription-plan rows come from the same resource keys in all
            // three forms providers.
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
        }

        /// <summary>
        /// With no setters, the values read in the constructor are what every caller sees for the
        /// life of the instance.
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
