/*
 * Tracks one user's way through a sale flow and reports each step as a .NET event. The flow starts
 * with a click on a banner, help link, popup, plate, speed choice, conversion format or download
 * button. It then passes through a two-price, trial, subscription or discount purchase window.
 * Callers pass a Trigger to Fire, and the Stateless machine built in the constructor checks it
 * against CurrentState, moves to the next State and runs that state's exit or entry actions. Those
 * actions are the On... methods at the end, and each raises one event. Click states raise their
 * source event when left for a purchase form, while open windows raise a button event when
 * re-entered through that button's trigger, so one trigger maps to different events depending on
 * the window that is open.
 */
using System;
using Stateless;

namespace Monetization.Packs.Downloader
{
    /// <summary>
    /// Implements ISaleStateMachine. The flow's position is held only in CurrentState, so tracking
    /// two flows at once needs two instances.
    /// </summary>
    public class SaleStateMachine : ISaleStateMachine
    {
        /// <summary>
        /// Configured once in the constructor and never replaced. It reads and writes the position
        /// through CurrentState instead of keeping its own copy.
        /// </summary>
        private readonly StateMachine<State, Trigger> _stateMachine;

        /// <summary>
        /// Written by Stateless on every transition through the setter handed to it in the
        /// constructor. A new instance starts at the enum default, which is Initial because Initial
        /// is 0.
        /// </summary>
        public State CurrentState { get; private set; }

        /// <summary>
        /// Builds the whole transition table. Each Configure call lists the triggers a state
        /// accepts. Under Stateless's default handling, a trigger that the current state neither
        /// permits nor ignores makes Fire throw. The only ignored trigger is NeedShowOffer in the
        /// two discount windows.
        /// </summary>
        public SaleStateMachine()
        {
            // Passing a getter and setter makes Stateless keep its state in CurrentState. No
            // starting state is passed, because the property already holds Initial (0).
            _stateMachine = new StateMachine<State, Trigger>(() => CurrentState, s => CurrentState = s);

            // Initial is the hub. A source click leads to a click state that waits for a purchase
            // form, while a form trigger fired here goes straight to a window and raises no source
            // event. Example: Fire(UserClickedBannerOnMainPage) moves to BannerOnMainPageClicked,
            // then Fire(PremiumPackPurchaseFormShown) moves to TwoPricesPremiumPackShown and
            // raises PurchaseFormShownOnMainPageBanner on the way out. Initial accepts no close,
            // payment, NeedShowOffer or PremiumConversionPackPurchaseFormShown trigger.
            _stateMachine.Configure(State.Initial)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.RemoveBrandingPurchaseFormShown, State.TwoPricesRemoveBrandingShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.TrialRemoveBrandingPackPurchaseFormShown, State.TrialRemoveBrandingPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .Permit(
                    Trigger.SubscriptionRemoveBrandingPackPurchaseFormShown,
                    State.SubscriptionRemoveBrandingPackShown)
                .Permit(
                    Trigger.PremiumPackPurchaseFormShownFromDownloadFasterBanner,
                    State.TwoPricesPremiumPackShownFromDownloadFasterBanner)
                .Permit(Trigger.UserClickedBannerOnMainPage, State.BannerOnMainPageClicked)
                .Permit(Trigger.UserClickedBannerOnDownload, State.BannerOnDownloadClicked)
                .Permit(Trigger.UserClickedDownloadFasterBanner, State.DownloadFasterBannerClicked)
                .Permit(Trigger.UserSelectLimitedSpeed, State.BannerOnSelectSpeedClicked)
                .Permit(Trigger.UserClickedGetPremiumPackOnHelp, State.GetPremiumOnHelpClicked)
                .Permit(Trigger.UserClickedRemoveBrandingOnHelp, State.RemoveBrandingOnHelpClicked)
                .Permit(Trigger.UserClickedRemoveBrandingOnPopup, State.RemoveBrandingOnPopupClicked)
                .Permit(Trigger.UserClickedRemoveBrandingOnPlate, State.RemoveBrandingOnPlateClicked)
                .Permit(Trigger.UserClickedPremiumConversionFormat, State.PremiumConversionFormatClicked)
                .Permit(Trigger.UserClickedDownloadButtonOnSelectQualityForm, State.VideoDurationConstraintPopupShown);

            // Accepts only the three premium-pack form triggers and has no reentry, so every exit
            // leads to a purchase form and the exit action needs no transition check.
            // Remove-branding and download-faster form triggers make Fire throw here.
            _stateMachine.Configure(State.BannerOnMainPageClicked)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .OnExit(OnPurchaseFormShownOnMainPageBanner);

            // Same shape as the main-page banner state. Only the raised event differs, so a form
            // opened after this click is reported as PurchaseFormShownOnDownload.
            _stateMachine.Configure(State.BannerOnDownloadClicked)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .OnExit(OnPurchaseFormShownOnDownload);

            // Only the download-faster form trigger leaves this state. It leads to the separate
            // download-faster two-price window, whose one-year and unlimited buttons raise the
            // FromDownloadFasterBanner events. Plain premium, trial or subscription form triggers
            // make Fire throw here.
            _stateMachine.Configure(State.DownloadFasterBannerClicked)
                .Permit(
                    Trigger.PremiumPackPurchaseFormShownFromDownloadFasterBanner,
                    State.TwoPricesPremiumPackShownFromDownloadFasterBanner)
                .OnExit(OnPurchaseFormShownOnDownloadFasterBanner);

            // Selecting limited speed again while here is allowed as a reentry. Stateless runs
            // exit and entry actions on reentry, so the event is raised only when a form is shown.
            _stateMachine.Configure(State.BannerOnSelectSpeedClicked)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .PermitReentry(Trigger.UserSelectLimitedSpeed)
                .OnExit(transition =>
                {
                    // Example: UserSelectLimitedSpeed from Initial, UserSelectLimitedSpeed again,
                    // then PremiumPackPurchaseFormShown. The second selection is a reentry and is
                    // skipped, so PurchaseFormShownOnSelectSpeed is raised once, not twice.
                    if (!transition.IsReentry)
                    {
                        OnPurchaseFormShownOnSelectSpeed();
                    }
                });

            // Premium-only source state like the banner states above. Remove-branding forms cannot
            // be opened from here.
            _stateMachine.Configure(State.GetPremiumOnHelpClicked)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .OnExit(OnPremiumPackPurchaseFormShownOnHelp);

            // The three remove-branding source states (help, popup, plate) accept only
            // remove-branding forms, mirroring the premium-only source states. Each one raises its
            // own source event on exit.
            _stateMachine.Configure(State.RemoveBrandingOnHelpClicked)
                .Permit(Trigger.RemoveBrandingPurchaseFormShown, State.TwoPricesRemoveBrandingShown)
                .Permit(Trigger.TrialRemoveBrandingPackPurchaseFormShown, State.TrialRemoveBrandingPackShown)
                .Permit(
                    Trigger.SubscriptionRemoveBrandingPackPurchaseFormShown,
                    State.SubscriptionRemoveBrandingPackShown)
                .OnExit(OnRemoveBrandingPurchaseFormShownOnHelp);

            // Same transitions as the help state; only the raised event differs.
            _stateMachine.Configure(State.RemoveBrandingOnPopupClicked)
                .Permit(Trigger.RemoveBrandingPurchaseFormShown, State.TwoPricesRemoveBrandingShown)
                .Permit(Trigger.TrialRemoveBrandingPackPurchaseFormShown, State.TrialRemoveBrandingPackShown)
                .Permit(
                    Trigger.SubscriptionRemoveBrandingPackPurchaseFormShown,
                    State.SubscriptionRemoveBrandingPackShown)
                .OnExit(OnRemoveBrandingPurchaseFormShownOnPopup);

            // Same transitions as the help and popup states; reported as a form shown from the
            // plate.
            _stateMachine.Configure(State.RemoveBrandingOnPlateClicked)
                .Permit(Trigger.RemoveBrandingPurchaseFormShown, State.TwoPricesRemoveBrandingShown)
                .Permit(Trigger.TrialRemoveBrandingPackPurchaseFormShown, State.TrialRemoveBrandingPackShown)
                .Permit(
                    Trigger.SubscriptionRemoveBrandingPackPurchaseFormShown,
                    State.SubscriptionRemoveBrandingPackShown)
                .OnExit(OnRemoveBrandingPurchaseFormShownOnPlate);

            // Repeated download clicks on the quality form re-enter this state. Closing the popup
            // returns to Initial without any purchase form, so only a way out to a purchase form
            // raises the event.
            _stateMachine.Configure(State.VideoDurationConstraintPopupShown)
                .PermitReentry(Trigger.UserClickedDownloadButtonOnSelectQualityForm)
                .Permit(Trigger.PremiumPackPurchaseFormShown, State.TwoPricesPremiumPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .Permit(Trigger.UserClickedCloseOnVideoDurationConstraintPopupWindow, State.Initial)
                .OnExit(transition =>
                {
                    // Both conditions are needed. A repeated download click and the close back to
                    // Initial are exits too. Example: download click, a second download click,
                    // then close raises nothing, while download click then
                    // TrialPremiumPackPurchaseFormShown raises the event once.
                    if (!transition.IsReentry && transition.Destination != State.Initial)
                    {
                        OnPurchaseFormShownAfterClickOnVideoDurationConstraintView();
                    }
                });

            // This is the only source whose two-price form has its own trigger and window. Trial
            // and subscription forms opened from here go to the ordinary premium windows, so later
            // button events there carry no conversion suffix.
            _stateMachine.Configure(State.PremiumConversionFormatClicked)
                .Permit(Trigger.PremiumConversionPackPurchaseFormShown, State.TwoPricesPremiumConversionPackShown)
                .Permit(Trigger.TrialPremiumPackPurchaseFormShown, State.TrialPremiumPackShown)
                .Permit(Trigger.SubscriptionPremiumPackPurchaseFormShown, State.SubscriptionPremiumPackShown)
                .OnExit(OnPurchaseFormShownOnSelectPremiumConversionFormat);

            // Each payment button is a reentry paired with an OnEntryFrom for the same trigger, so
            // a click keeps the window open and raises exactly one event. Without the
            // PermitReentry the trigger throws, and without the OnEntryFrom the click is silent.
            // The one-month buttons raise the premium subscription events, and no six-month
            // trigger is accepted here. Closing leads to PremiumPackOfferClosed, which the other
            // premium two-price windows share.
            _stateMachine.Configure(State.TwoPricesPremiumConversionPackShown)
                .PermitReentry(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow,
                    OnPayPalOneYearClickedOnTwoPricesWindowFromConvertion)
                .PermitReentry(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow,
                    OnCardOneYearClickedOnTwoPricesWindowFromConvertion)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnTwoPricesWindowFromConvertion)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnTwoPricesWindowFromConvertion)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnPremiumPackSubscriptionWindow)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.PremiumPackOfferClosed);

            // The plain premium two-price window. It also re-enters on UserSelectLimitedSpeed with
            // no entry action for that trigger, so selecting limited speed while this window is
            // open raises nothing and does not throw.
            _stateMachine.Configure(State.TwoPricesPremiumPackShown)
                .PermitReentry(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow, OnPayPalOneYearClickedOnTwoPricesWindow)
                .PermitReentry(Trigger.UserSelectLimitedSpeed)
                .PermitReentry(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow, OnCardOneYearClickedOnTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnPremiumPackSubscriptionWindow)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.PremiumPackOfferClosed);

            // Remove-branding counterpart of the premium window. The same buttons raise the
            // RemoveBranding events, and closing leads to RemoveBrandingOfferClosed. It has no
            // speed reentry, so UserSelectLimitedSpeed makes Fire throw here.
            _stateMachine.Configure(State.TwoPricesRemoveBrandingShown)
                .PermitReentry(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow, OnPayPalOneYearClickedOnRemoveBrandingTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow, OnCardOneYearClickedOnRemoveBrandingTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnRemoveBrandingTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnRemoveBrandingSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnRemoveBrandingSubscriptionWindow)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.RemoveBrandingOfferClosed);

            // Reached through PremiumPackPurchaseFormShownFromDownloadFasterBanner, either from
            // Initial or from DownloadFasterBannerClicked. The one-year and unlimited buttons
            // raise the FromDownloadFasterBanner events, while the one-month buttons share the
            // premium subscription events.
            _stateMachine.Configure(State.TwoPricesPremiumPackShownFromDownloadFasterBanner)
                .PermitReentry(Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow,
                    OnPayPalOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner)
                .PermitReentry(Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneYearButtonOnTwoPricesWindow,
                    OnCardOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnPremiumPackSubscriptionWindow)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.PremiumPackOfferClosed);

            // Entered when any of the three premium two-price windows is closed. OnEntry runs on
            // each entry and raises ShowPremiumPackDiscountOffer. From here NeedShowOffer opens
            // the discount window, while another UserClickedCloseOnTwoPricesWindow returns to
            // Initial without one.
            _stateMachine.Configure(State.PremiumPackOfferClosed)
                .OnEntry(OnShowPremiumPackDiscountOffer)
                .Permit(Trigger.NeedShowOffer, State.DiscountPremiumPackOfferShown)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.Initial);

            // Accepts only the two unlimited buttons, each re-entering and raising its discount
            // event. NeedShowOffer is ignored rather than permitted, so firing it again while the
            // offer is open neither throws nor re-enters. Closing goes straight to Initial, so
            // each close of a two-price window leads to at most one discount window.
            _stateMachine.Configure(State.DiscountPremiumPackOfferShown)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow, OnPayPalPremiumPackDiscountButtonClicked)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow, OnCardPremiumPackDiscountButtonClicked)
                .Ignore(Trigger.NeedShowOffer)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.Initial);

            // Remove-branding mirror of PremiumPackOfferClosed, entered only when
            // TwoPricesRemoveBrandingShown is closed.
            _stateMachine.Configure(State.RemoveBrandingOfferClosed)
                .OnEntry(OnShowRemoveBrandingDiscountOffer)
                .Permit(Trigger.NeedShowOffer, State.DiscountRemoveBrandingOfferShown)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.Initial);

            // Same rules as the premium discount window, raising the remove-branding discount
            // events instead.
            _stateMachine.Configure(State.DiscountRemoveBrandingOfferShown)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow, OnPayPalRemoveBrandingDiscountButtonClicked)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow, OnCardRemoveBrandingDiscountButtonClicked)
                .Ignore(Trigger.NeedShowOffer)
                .Permit(Trigger.UserClickedCloseOnTwoPricesWindow, State.Initial);

            // Accepts one button, Register now, as a reentry that raises the premium trial event,
            // and closing returns to Initial with no discount step. Reached from Initial and from
            // every premium source state except the download-faster banner.
            _stateMachine.Configure(State.TrialPremiumPackShown)
                .PermitReentry(Trigger.UserClickedRegisterNowButtonOnTrialPurchaseWindow)
                .OnEntryFrom(
                    Trigger.UserClickedRegisterNowButtonOnTrialPurchaseWindow,
                    OnUserClickedOnRegisterNowButtonOnPremiumTrialPurchaseWindow)
                .Permit(Trigger.UserClickedCloseOnTrialWindow, State.Initial);

            // Reached from Initial and the three remove-branding source states. Register now
            // raises the remove-branding trial event.
            _stateMachine.Configure(State.TrialRemoveBrandingPackShown)
                .PermitReentry(Trigger.UserClickedRegisterNowButtonOnTrialPurchaseWindow)
                .OnEntryFrom(
                    Trigger.UserClickedRegisterNowButtonOnTrialPurchaseWindow,
                    OnUserClickedOnRegisterNowButtonOnRemoveBrandingTrialPurchaseWindow)
                .Permit(Trigger.UserClickedCloseOnTrialWindow, State.Initial);

            // Accepts one-month and six-month buttons plus the unlimited buttons, all as
            // reentries. The unlimited buttons use the same raisers as the plain premium two-price
            // window, so subscribers get the same event from either window. Closing goes to
            // Initial with no discount step.
            _stateMachine.Configure(State.SubscriptionPremiumPackShown)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedPayPalSixMonthsButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalSixMonthsButtonOnSubscriptionWindow,
                    OnPayPalSixMonthsClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardSixMonthsButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardSixMonthsButtonOnSubscriptionWindow,
                    OnCardSixMonthsClickedOnPremiumPackSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnTwoPricesWindow)
                .Permit(Trigger.UserClickedCloseOnSubscriptionWindow, State.Initial);

            // Remove-branding subscription window with the same buttons as the premium one. Its
            // unlimited buttons share the remove-branding two-price events.
            _stateMachine.Configure(State.SubscriptionRemoveBrandingPackShown)
                .PermitReentry(Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
                    OnPayPalOneMonthClickedOnRemoveBrandingSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardOneMonthButtonOnSubscriptionWindow,
                    OnCardOneMonthClickedOnRemoveBrandingSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedPayPalSixMonthsButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalSixMonthsButtonOnSubscriptionWindow,
                    OnPayPalSixMonthsClickedOnRemoveBrandingSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedCardSixMonthsButtonOnSubscriptionWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardSixMonthsButtonOnSubscriptionWindow,
                    OnCardSixMonthsClickedOnRemoveBrandingSubscriptionWindow)
                .PermitReentry(Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
                    OnPayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow)
                .PermitReentry(Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow)
                .OnEntryFrom(
                    Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow,
                    OnCardUnlimitedClickedOnRemoveBrandingTwoPricesWindow)
                .Permit(Trigger.UserClickedCloseOnSubscriptionWindow, State.Initial);
        }

        /// <summary>
        /// The numbers are explicit. Initial must stay 0, because CurrentState starts at the enum
        /// default and that default is what puts a new machine in Initial.
        /// </summary>
        public enum State
        {
            Initial = 0,
            /// <summary>
            /// Values 1 to 9 are click states that wait for a purchase-form trigger. On exit they
            /// raise the event that names their source.
            /// </summary>
            BannerOnMainPageClicked = 1,
            GetPremiumOnHelpClicked = 2,
            RemoveBrandingOnHelpClicked = 3,
            RemoveBrandingOnPopupClicked = 4,
            RemoveBrandingOnPlateClicked = 5,
            BannerOnDownloadClicked = 6,
            DownloadFasterBannerClicked = 7,
            BannerOnSelectSpeedClicked = 8,
            PremiumConversionFormatClicked = 9,
            /// <summary>
            /// Values 10 to 17 are open purchase windows; their buttons re-enter the same state and
            /// raise events.
            /// </summary>
            TwoPricesPremiumPackShown = 10,
            TwoPricesRemoveBrandingShown = 11,
            TwoPricesPremiumPackShownFromDownloadFasterBanner = 12,
            TwoPricesPremiumConversionPackShown = 13,
            TrialPremiumPackShown = 14,
            TrialRemoveBrandingPackShown = 15,
            SubscriptionPremiumPackShown = 16,
            SubscriptionRemoveBrandingPackShown = 17,
            /// <summary>
            /// Entered from Initial by a download click on the quality form. It can lead to a
            /// premium form, or back to Initial on close.
            /// </summary>
            VideoDurationConstraintPopupShown = 18,
            /// <summary>
            /// Values 19 and 20 are the after-close states that raise the discount-offer events on
            /// entry, and 21 and 22 are the discount windows.
            /// </summary>
            PremiumPackOfferClosed = 19,
            RemoveBrandingOfferClosed = 20,
            DiscountPremiumPackOfferShown = 21,
            DiscountRemoveBrandingOfferShown = 22
        }

        /// <summary>
        /// A trigger's meaning depends on the state it is fired in. For example,
        /// UserClickedPayPalUnlimitedButtonOnTwoPricesWindow is accepted in eight states and raises
        /// one of six different events depending on which one is current.
        /// </summary>
        public enum Trigger
        {
            UserClickedBannerOnMainPage,
            UserClickedGetPremiumPackOnHelp,
            UserClickedRemoveBrandingOnHelp,
            UserClickedRemoveBrandingOnPopup,
            UserClickedRemoveBrandingOnPlate,
            UserClickedBannerOnDownload,
            UserClickedDownloadFasterBanner,
            UserClickedPremiumConversionFormat,
            UserClickedDownloadButtonOnSelectQualityForm,
            /// <summary>
            /// Accepted in Initial, as a guarded reentry in BannerOnSelectSpeedClicked, and as a
            /// reentry with no action in TwoPricesPremiumPackShown.
            /// </summary>
            UserSelectLimitedSpeed,
            PremiumPackPurchaseFormShown,
            PremiumPackPurchaseFormShownFromDownloadFasterBanner,
            PremiumConversionPackPurchaseFormShown,
            RemoveBrandingPurchaseFormShown,
            TrialPremiumPackPurchaseFormShown,
            TrialRemoveBrandingPackPurchaseFormShown,
            SubscriptionPremiumPackPurchaseFormShown,
            SubscriptionRemoveBrandingPackPurchaseFormShown,
            UserClickedPayPalOneYearButtonOnTwoPricesWindow,
            UserClickedCardOneYearButtonOnTwoPricesWindow,
            UserClickedPayPalUnlimitedButtonOnTwoPricesWindow,
            UserClickedCardUnlimitedButtonOnTwoPricesWindow,
            UserClickedCardOneMonthButtonOnSubscriptionWindow,
            UserClickedCardSixMonthsButtonOnSubscriptionWindow,
            UserClickedPayPalOneMonthButtonOnSubscriptionWindow,
            UserClickedPayPalSixMonthsButtonOnSubscriptionWindow,
            UserClickedRegisterNowButtonOnTrialPurchaseWindow,
            /// <summary>
            /// From a two-price window this leads to an after-close state. The same trigger then
            /// closes that state or the discount window, back to Initial.
            /// </summary>
            UserClickedCloseOnTwoPricesWindow,
            UserClickedCloseOnTrialWindow,
            UserClickedCloseOnSubscriptionWindow,
            UserClickedCloseOnVideoDurationConstraintPopupWindow,
            /// <summary>
            /// Accepted only in the two after-close states and ignored in the discount windows;
            /// anywhere else it makes Fire throw.
            /// </summary>
            NeedShowOffer
        }

        /// <summary>
        /// The source events from here down to the video-duration event are raised from exit
        /// actions. They fire during the Fire call for the form trigger, once per way from a click
        /// to a form.
        /// </summary>
        public event EventHandler PurchaseFormShownOnMainPageBanner;

        public event EventHandler PremiumPackPurchaseFormShownOnHelp;

        public event EventHandler RemoveBrandingPurchaseFormShownOnHelp;

        public event EventHandler RemoveBrandingPurchaseFormShownOnPopup;

        public event EventHandler RemoveBrandingPurchaseFormShownOnPlate;

        public event EventHandler PurchaseFormShownOnDownload;

        public event EventHandler PurchaseFormShownOnDownloadFasterBanner;

        public event EventHandler PurchaseFormShownOnSelectSpeed;

        public event EventHandler PurchaseFormShownOnSelectPremiumConversionFormat;

        public event EventHandler PurchaseFormShownAfterClickOnVideoDurationConstraintView;

        /// <summary>
        /// Raised when a trial window is re-entered through the Register now trigger.
        /// </summary>
        public event EventHandler RegisterNowButtonClickedOnPremiumTrialPurchaseWindow;

        public event EventHandler RegisterNowButtonClickedOnRemoveBrandingTrialPurchaseWindow;

        /// <summary>
        /// The button events from here on are raised from OnEntryFrom actions, after the window has
        /// been re-entered and CurrentState is unchanged.
        /// </summary>
        public event EventHandler PayPalOneYearClickedOnTwoPricesWindow;

        public event EventHandler CardOneYearClickedOnTwoPricesWindow;

        public event EventHandler PayPalUnlimitedClickedOnTwoPricesWindow;

        public event EventHandler CardUnlimitedClickedOnTwoPricesWindow;

        public event EventHandler PayPalOneYearClickedOnRemoveBrandingTwoPricesWindow;

        public event EventHandler CardOneYearClickedOnRemoveBrandingTwoPricesWindow;

        public event EventHandler PayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow;

        public event EventHandler CardUnlimitedClickedOnRemoveBrandingTwoPricesWindow;

        public event EventHandler PayPalOneYearClickedOnTwoPricesWindowFromConvertion;

        public event EventHandler CardOneYearClickedOnTwoPricesWindowFromConvertion;

        public event EventHandler PayPalUnlimitedClickedOnTwoPricesWindowFromConvertion;

        public event EventHandler CardUnlimitedClickedOnTwoPricesWindowFromConvertion;

        public event EventHandler PayPalOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner;

        public event EventHandler CardOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner;

        public event EventHandler PayPalUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner;

        public event EventHandler CardUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner;

        /// <summary>
        /// Six-month events come only from the subscription windows. The one-month events are also
        /// raised by the two-price windows of the same pack.
        /// </summary>
        public event EventHandler CardSixMonthsClickedOnPremiumPackSubscriptionWindow;

        public event EventHandler CardOneMonthClickedOnPremiumPackSubscriptionWindow;

        public event EventHandler PaypalSixMonthsClickedOnPremiumPackSubscriptionWindow;

        public event EventHandler PaypalOneMonthClickedOnPremiumPackSubscriptionWindow;

        public event EventHandler CardSixMonthsClickedOnRemoveBrandingSubscriptionWindow;

        public event EventHandler CardOneMonthClickedOnRemoveBrandingSubscriptionWindow;

        public event EventHandler PaypalSixMonthsClickedOnRemoveBrandingSubscriptionWindow;

        public event EventHandler PaypalOneMonthClickedOnRemoveBrandingSubscriptionWindow;

        /// <summary>
        /// Raised only by the unlimited-button reentries of DiscountPremiumPackOfferShown.
        /// </summary>
        public event EventHandler PayPalPremiumPackDiscountButtonClicked;

        public event EventHandler CardPremiumPackDiscountButtonClicked;

        /// <summary>
        /// Raised on each entry into PremiumPackOfferClosed, that is, each time a premium two-price
        /// window is closed.
        /// </summary>
        public event EventHandler ShowPremiumPackDiscountOffer;

        public event EventHandler PayPalRemoveBrandingDiscountButtonClicked;

        public event EventHandler CardRemoveBrandingDiscountButtonClicked;

        public event EventHandler ShowRemoveBrandingDiscountOffer;

        /// <summary>
        /// Single entry point for callers, and it runs synchronously. Stateless runs the exit
        /// actions, stores the destination in CurrentState, then runs the entry actions, so every
        /// event handler runs inside this call. An unaccepted trigger throws under Stateless's
        /// default handling before any action runs.
        /// </summary>
        public void Fire(Trigger trigger)
        {
            _stateMachine.Fire(trigger);
        }

        /// <summary>
        /// Every raiser below uses ?. so an event with no subscribers does nothing, and passes this
        /// with EventArgs.Empty, so handlers learn only which event fired. This one is the exit
        /// action of BannerOnMainPageClicked.
        /// </summary>
        protected void OnPurchaseFormShownOnMainPageBanner()
        {
            PurchaseFormShownOnMainPageBanner?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of GetPremiumOnHelpClicked; premium forms are the only way out of that
        /// state.
        /// </summary>
        protected void OnPremiumPackPurchaseFormShownOnHelp()
        {
            PremiumPackPurchaseFormShownOnHelp?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of RemoveBrandingOnHelpClicked.
        /// </summary>
        protected void OnRemoveBrandingPurchaseFormShownOnHelp()
        {
            RemoveBrandingPurchaseFormShownOnHelp?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of RemoveBrandingOnPopupClicked.
        /// </summary>
        protected void OnRemoveBrandingPurchaseFormShownOnPopup()
        {
            RemoveBrandingPurchaseFormShownOnPopup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of RemoveBrandingOnPlateClicked.
        /// </summary>
        protected void OnRemoveBrandingPurchaseFormShownOnPlate()
        {
            RemoveBrandingPurchaseFormShownOnPlate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of BannerOnDownloadClicked.
        /// </summary>
        protected void OnPurchaseFormShownOnDownload()
        {
            PurchaseFormShownOnDownload?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of DownloadFasterBannerClicked, whose only way out is the download-faster
        /// form.
        /// </summary>
        private void OnPurchaseFormShownOnDownloadFasterBanner()
        {
            PurchaseFormShownOnDownloadFasterBanner?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called from the guarded exit lambda of BannerOnSelectSpeedClicked, so repeated speed
        /// selections skip it.
        /// </summary>
        protected void OnPurchaseFormShownOnSelectSpeed()
        {
            PurchaseFormShownOnSelectSpeed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Exit action of PremiumConversionFormatClicked, raised for the conversion, trial or
        /// subscription form alike.
        /// </summary>
        protected void OnPurchaseFormShownOnSelectPremiumConversionFormat()
        {
            PurchaseFormShownOnSelectPremiumConversionFormat?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called only when VideoDurationConstraintPopupShown is left for a purchase form, not on
        /// reentry or close.
        /// </summary>
        protected void OnPurchaseFormShownAfterClickOnVideoDurationConstraintView()
        {
            PurchaseFormShownAfterClickOnVideoDurationConstraintView?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of TwoPricesPremiumPackShown for the PayPal one-year reentry.
        /// </summary>
        protected void OnPayPalOneYearClickedOnTwoPricesWindow()
        {
            PayPalOneYearClickedOnTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of TwoPricesPremiumPackShown for the card one-year reentry.
        /// </summary>
        protected void OnCardOneYearClickedOnTwoPricesWindow()
        {
            CardOneYearClickedOnTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by TwoPricesPremiumPackShown and SubscriptionPremiumPackShown for the PayPal
        /// unlimited reentry.
        /// </summary>
        protected void OnPayPalUnlimitedClickedOnTwoPricesWindow()
        {
            PayPalUnlimitedClickedOnTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the same two premium windows for the card unlimited reentry.
        /// </summary>
        protected void OnCardUnlimitedClickedOnTwoPricesWindow()
        {
            CardUnlimitedClickedOnTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of TwoPricesRemoveBrandingShown for the PayPal one-year reentry.
        /// </summary>
        protected void OnPayPalOneYearClickedOnRemoveBrandingTwoPricesWindow()
        {
            PayPalOneYearClickedOnRemoveBrandingTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCardOneYearClickedOnRemoveBrandingTwoPricesWindow()
        {
            CardOneYearClickedOnRemoveBrandingTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by TwoPricesRemoveBrandingShown and SubscriptionRemoveBrandingPackShown for the
        /// PayPal unlimited reentry.
        /// </summary>
        protected void OnPayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow()
        {
            PayPalUnlimitedClickedOnRemoveBrandingTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the same two remove-branding windows for the card unlimited reentry.
        /// </summary>
        protected void OnCardUnlimitedClickedOnRemoveBrandingTwoPricesWindow()
        {
            CardUnlimitedClickedOnRemoveBrandingTwoPricesWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by TwoPricesPremiumConversionPackShown; the conversion raisers below follow
        /// the same pattern for the other buttons.
        /// </summary>
        protected void OnPayPalOneYearClickedOnTwoPricesWindowFromConvertion()
        {
            PayPalOneYearClickedOnTwoPricesWindowFromConvertion?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCardOneYearClickedOnTwoPricesWindowFromConvertion()
        {
            CardOneYearClickedOnTwoPricesWindowFromConvertion?.Invoke(this, EventArgs.Empty);
        }

        protected void OnPayPalUnlimitedClickedOnTwoPricesWindowFromConvertion()
        {
            PayPalUnlimitedClickedOnTwoPricesWindowFromConvertion?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCardUnlimitedClickedOnTwoPricesWindowFromConvertion()
        {
            CardUnlimitedClickedOnTwoPricesWindowFromConvertion?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by the download-faster two-price window, like the three raisers after it.
        /// </summary>
        protected void OnPayPalOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner()
        {
            PayPalOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCardOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner()
        {
            CardOneYearClickedOnTwoPricesWindowFromDownloadFasterBanner?.Invoke(this, EventArgs.Empty);
        }

        protected void OnPayPalUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner()
        {
            PayPalUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCardUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner()
        {
            CardUnlimitedClickedOnTwoPricesWindowFromDownloadFasterBanner?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of TrialPremiumPackShown for the Register now reentry.
        /// </summary>
        private void OnUserClickedOnRegisterNowButtonOnPremiumTrialPurchaseWindow()
        {
            RegisterNowButtonClickedOnPremiumTrialPurchaseWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of TrialRemoveBrandingPackShown for the Register now reentry.
        /// </summary>
        private void OnUserClickedOnRegisterNowButtonOnRemoveBrandingTrialPurchaseWindow()
        {
            RegisterNowButtonClickedOnRemoveBrandingTrialPurchaseWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by SubscriptionPremiumPackShown, since six-month triggers exist only on
        /// subscription windows.
        /// </summary>
        protected void OnCardSixMonthsClickedOnPremiumPackSubscriptionWindow()
        {
            CardSixMonthsClickedOnPremiumPackSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by all three premium two-price windows and the premium subscription window for
        /// the card one-month reentry.
        /// </summary>
        protected void OnCardOneMonthClickedOnPremiumPackSubscriptionWindow()
        {
            CardOneMonthClickedOnPremiumPackSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by SubscriptionPremiumPackShown for the PayPal six-month reentry.
        /// </summary>
        protected void OnPayPalSixMonthsClickedOnPremiumPackSubscriptionWindow()
        {
            PaypalSixMonthsClickedOnPremiumPackSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the same four premium windows as the card one-month raiser.
        /// </summary>
        protected void OnPayPalOneMonthClickedOnPremiumPackSubscriptionWindow()
        {
            PaypalOneMonthClickedOnPremiumPackSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of DiscountPremiumPackOfferShown for the PayPal unlimited reentry.
        /// </summary>
        private void OnPayPalPremiumPackDiscountButtonClicked()
        {
            PayPalPremiumPackDiscountButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of DiscountPremiumPackOfferShown for the card unlimited reentry.
        /// </summary>
        private void OnCardPremiumPackDiscountButtonClicked()
        {
            CardPremiumPackDiscountButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// OnEntry action of PremiumPackOfferClosed, with no trigger filter.
        /// </summary>
        private void OnShowPremiumPackDiscountOffer()
        {
            ShowPremiumPackDiscountOffer?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by SubscriptionRemoveBrandingPackShown for the card six-month reentry.
        /// </summary>
        protected void OnCardSixMonthsClickedOnRemoveBrandingSubscriptionWindow()
        {
            CardSixMonthsClickedOnRemoveBrandingSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by TwoPricesRemoveBrandingShown and SubscriptionRemoveBrandingPackShown for the
        /// card one-month reentry.
        /// </summary>
        protected void OnCardOneMonthClickedOnRemoveBrandingSubscriptionWindow()
        {
            CardOneMonthClickedOnRemoveBrandingSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used only by SubscriptionRemoveBrandingPackShown for the PayPal six-month reentry.
        /// </summary>
        protected void OnPayPalSixMonthsClickedOnRemoveBrandingSubscriptionWindow()
        {
            PaypalSixMonthsClickedOnRemoveBrandingSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the same two remove-branding windows for the PayPal one-month reentry.
        /// </summary>
        protected void OnPayPalOneMonthClickedOnRemoveBrandingSubscriptionWindow()
        {
            PaypalOneMonthClickedOnRemoveBrandingSubscriptionWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of DiscountRemoveBrandingOfferShown for the PayPal unlimited reentry.
        /// </summary>
        private void OnPayPalRemoveBrandingDiscountButtonClicked()
        {
            PayPalRemoveBrandingDiscountButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry action of DiscountRemoveBrandingOfferShown for the card unlimited reentry.
        /// </summary>
        private void OnCardRemoveBrandingDiscountButtonClicked()
        {
            CardRemoveBrandingDiscountButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// OnEntry action of RemoveBrandingOfferClosed, raised each time the remove-branding
        /// two-price window is closed.
        /// </summary>
        private void OnShowRemoveBrandingDiscountOffer()
        {
            ShowRemoveBrandingDiscountOffer?.Invoke(this, EventArgs.Empty);
        }
    }
}
