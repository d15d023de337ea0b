/*
 * Collects every text the infinite pack forms need in one object that implements four text
 * provider interfaces, so a single instance can be passed wherever any of them is required. All
 * values are read from resources in the constructor, and private setters keep them fixed
 * afterwards.
 */
using Common;

namespace Monetization.Services.TextProviders
{
    public class InfinitePackFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider, IPaymentsButtonTextProvider, IPackFormsHeaderTextProvider
    {
        /// <summary>
        /// Purchase page texts, filled from the FACInfinitePack purchase resources.
        /// </summary>
        public string PurchaseHeader { get; private set; }
        public string PurchaseBodyTopText { get; private set; }
        public string PurchaseBodyBottom { get; private set; }

        /// <summary>
        /// The installed-window title and text come from Monetization resources; only the button
        /// caption comes from the shared common resources.
        /// </summary>
        public string PackInstalledWindowTitle { get; private set; }
        public string PackInstalledWindowText { get; private set; }
        public string PackInstalledButtonText { get; private set; }

        /// <summary>
        /// Payment button captions use the same PayPal and Fastspring resources as the King level
        /// providers.
        /// </summary>
        public string PayPalButtonText { get; private set; }
        public string FastspringButtonText { get; private set; }
        public string ReactivationButtonText { get; private set; }

        /// <summary>
        /// Success and failure texts for reactivation, all taken from the shared common resources.
        /// </summary>
        public string ReactivationSuccessTitleText { get; private set; }
        public string ReactivationSuccessText { get; private set; }
        public string ReactivationFailedTitleText { get; private set; }
        public string ReactivationFailedText { get; private set; }
        public string PurchaseBodyDescriptionText { get; private set; }
        public string PurchaseBodyAdditionalDescriptionText { get; private set; }

        public InfinitePackFormsTextProvider()
        {
            PurchaseHeader = Resources.Monetization.FACInfinitePackPurchaseHeader;
            PurchaseBodyTopText = Resources.Monetization.FACInfinitePackPurchaseBodyTop;
            PurchaseBodyBottom = Resources.Monetization.FACInfinitePackPurchaseBodyBottom;
            PackInstalledWindowText = Resources.Monetization.FACInfinitePackInstalledWindowText;
            PackInstalledWindowTitle = Resources.Monetization.FACInfinitePackInstalledWindowTitle;

            // The OK and reactivation texts come from the shared DravotoCommon resources rather
            // than Monetization, so they match other dialogs in the program.
            PackInstalledButtonText = DravotoCommon.OK;
            PayPalButtonText = Resources.Monetization.PayPalButtonText;
            FastspringButtonText = Resources.Monetization.FastspringButtonText;
            ReactivationButtonText = DravotoCommon.ReactivateButton;

            ReactivationSuccessTitleText = DravotoCommon.ReactivateSuccessTitle;
            ReactivationSuccessText = DravotoCommon.ReactivateSuccessText;
            ReactivationFailedTitleText = DravotoCommon.ReactivateFailedTitle;
            ReactivationFailedText = DravotoCommon.ReactivateFailedText;

            // The two description properties come from the subscription plan texts, first row and
            // second row, not from an infinite pack resource.
            PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
        }
    }
}
