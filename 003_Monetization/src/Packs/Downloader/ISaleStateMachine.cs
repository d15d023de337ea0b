using System;

namespace Monetization.Packs.Downloader
{
    /// <summary>
    /// Contract for the sale flow: callers push triggers in through Fire and listen to the events
    /// below to learn which purchase window opened or which pay button was clicked.
    /// </summary>
    public interface ISaleStateMachine
    {
        /// <summary>
        /// Moves the machine with one of the triggers declared on SaleStateMachine; which triggers
        /// are allowed in the current state is set by that class, not by this contract.
        /// </summary>
        void Fire(SaleStateMachine.Trigger trigger);

        /// <summary>
        /// Open "Purchase premium pack" screen when user clicks the button inside banner on main page
        /// </summary>
        event EventHandler PurchaseFormShownOnMainPageBanner;

        /// <summary>
        /// Open "Premium Pack +18" window when user clicks "Get" button in help menu
        /// </summary>
        event EventHandler PremiumPackPurchaseFormShownOnHelp;

        /// <summary>
        /// Open "Premium Pack +18" window when user clicks "Get" button next to "Remove branding" inside Help Menu, Popup menu and on Plate
        /// </summary>
        event EventHandler RemoveBrandingPurchaseFormShownOnHelp;
        /// <summary>
        /// Same meaning as the help-menu event above, raised when the "Get" button is clicked in
        /// the popup menu.
        /// </summary>
        event EventHandler RemoveBrandingPurchaseFormShownOnPopup;
        /// <summary>
        /// Same meaning as the help-menu event above, raised when the "Get" button is clicked on
        /// the plate.
        /// </summary>
        event EventHandler RemoveBrandingPurchaseFormShownOnPlate;

        /// <summary>
        /// Open purchase window when user clicks button with premium pack on Download window
        /// </summary>
        event EventHandler PurchaseFormShownOnDownload;

        /// <summary>
        /// Open purchase window when user clicks button inside banner under queue on download window
        /// </summary>
        event EventHandler PurchaseFormShownOnDownloadFasterBanner;

        /// <summary>
        /// Open purchase window when user clicks "Download faster" menu item in speed menu
        /// </summary>
        event EventHandler PurchaseFormShownOnSelectSpeed;

        /// <summary>
        /// Open purchase window when user clicks "Get" button next to the premium format (e.g. MD4) in the list of ediitng formats
        /// </summary>
        event EventHandler PurchaseFormShownOnSelectPremiumConversionFormat;

        /// <summary>
        /// Open purchase window when user clicks on VideoDurationConstraintView
        /// </summary>
        event EventHandler PurchaseFormShownAfterClickOnVideoDurationConstraintView;

        /// <summary>
        /// Open TrialPurchaseWindow, then user clicks RegisterNowButton
        /// </summary>
        event EventHandler RegisterNowButtonClickedOnPremiumTrialPurchaseWindow;
        /// <summary>
        /// Same as the premium trial event above, but for the remove-branding trial purchase
        /// window.
        /// </summary>
        event EventHandler RegisterNowButtonClickedOnRemoveBrandingTrialPurchaseWindow;

        /// <summary>
        /// Event occurs when user enter password in PayPal window, clicked enter and purchase has been initialized
        /// </summary>
        event EventHandler PayPalOneYearClickedOnTwoPricesWindow;
        /// <summary>
        /// With the PayPal one-year event above, the events from here on are one per pair of
        /// payment method (PayPal or card) and term (one year or unlimited), split between the
        /// premium and remove-branding two-price windows.
        /// </summary>
        event EventHandler CardOneYearClickedOnTwoPricesWindow;
        event EventHandler PayPalUnlimitedClickedOnTwoPricesWindow;
        event EventHandler CardUnlimitedClickedOnTwoPricesWindow;
        event EventHandler PayPalOneYearClickedOnRemoveBrandingTwoPricesWindow;
        event EventHandler CardOneYearClickedOnRemoveBrandingTwoPricesWindow;
        event EventHandler PayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow;
        event EventHandler CardUnlimitedClickedOnRemoveBrandingTwoPricesWindow;

        /// <summary>
        /// The same four payment and term pairs, told apart by the place the two-price window was
        /// opened from: conversion or the download-faster banner.
        /// </summary>
        event EventHandler PayPalOneYearClickedOnTwoPricesWindowFromConvertion;
        event EventHandler CardOneYearClickedOnTwoPricesWindowFromConvertion;
        event EventHandler PayPalUnlimitedClickedOnTwoPricesWindowFromConvertion;
        event EventHandler CardUnlimitedClickedOnTwoPricesWindowFromConvertion;
        event EventHandler PayPalOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner;
        event EventHandler CardOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner;
        event EventHandler PayPalUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner;
        event EventHandler CardUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner;

        /// <summary>
        /// Subscription window clicks for the premium pack, one per payment method and term (six
        /// months or one month).
        /// </summary>
        event EventHandler CardSixMonthsClickedOnPremiumPackSubscriptionWindow;
        event EventHandler CardOneMonthClickedOnPremiumPackSubscriptionWindow;
        event EventHandler PaypalSixMonthsClickedOnPremiumPackSubscriptionWindow;
        event EventHandler PaypalOneMonthClickedOnPremiumPackSubscriptionWindow;

        /// <summary>
        /// Same four payment and term pairs as above, for the remove-branding subscription window.
        /// </summary>
        event EventHandler CardSixMonthsClickedOnRemoveBrandingSubscriptionWindow;
        event EventHandler CardOneMonthClickedOnRemoveBrandingSubscriptionWindow;
        event EventHandler PaypalSixMonthsClickedOnRemoveBrandingSubscriptionWindow;
        event EventHandler PaypalOneMonthClickedOnRemoveBrandingSubscriptionWindow;

        /// <summary>
        /// Event means that user click buying one of premium pack subscription offer
        /// </summary>
        event EventHandler PayPalPremiumPackDiscountButtonClicked;
        /// <summary>
        /// Card counterpart of the PayPal premium pack discount event above.
        /// </summary>
        event EventHandler CardPremiumPackDiscountButtonClicked;

        /// <summary>
        /// Action appears when user close details window after 1 step of discount wizard
        /// </summary>
        event EventHandler ShowPremiumPackDiscountOffer;

        /// <summary>
        /// Event means that user click buying subscription on remove branding window
        /// </summary>
        event EventHandler PayPalRemoveBrandingDiscountButtonClicked;
        /// <summary>
        /// Card counterpart of the PayPal remove-branding discount event above.
        /// </summary>
        event EventHandler CardRemoveBrandingDiscountButtonClicked;

        /// <summary>
        /// Action appears when user push close button on layout details window
        /// </summary>
        event EventHandler ShowRemoveBrandingDiscountOffer;
    }
}
