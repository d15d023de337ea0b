/*
 * Runs the purchase flow for one pack through a state machine. Start or StartWithoutBarrier fires
 * a trigger, and the state machine raises events. The private handlers turn those events into UI
 * service calls, payments and pack activation. User actions come back through the explicitly
 * implemented handler interfaces and become further triggers, which closes the loop. Every handler
 * is subscribed in the constructor, and the state machine's completion is forwarded through
 * Completed.
 */
using System;
using Analytics;
using Analytics.Events.FAC;
using Common.Models;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.ViewModels;
using Monetization.Services.TextProviders;
using Common.Tools.License;

namespace Monetization.Wizards
{
    public class InfinitePackSellingWizard : IInfinitePackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IBarrierHandler
    {
        private readonly IPack _infinitePack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IInfinitePackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Created once per wizard, so every offer-form-show event from this instance carries the
        /// same id, while each payment gets its own fresh Guid.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        public InfinitePackSellingWizard(IPack infinitePack, ILicenseChecker licenseChecker, IInfinitePackStateMachine stateMachine,
                IPackSaleUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender, IPaymentSystem payPalPaymentSystem,
                IPaymentSystem fastSpringPaymentSystem, IAnalytics analytics)
        {
            _infinitePack = infinitePack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _analytics = analytics;
            // The wizard registers itself with the UI service as the handler its views call back
            // into; those callbacks arrive at the explicit interface methods below and become
            // triggers.
            _packSaleUiService.InitializeViewModels(this, this);

            // Subscriptions are made here, before Start, StartWithoutBarrier or
            // ShowEnterKeyInstalled can fire anything, so no state machine event raised later goes
            // unhandled.
            _stateMachine.BarrierShow += ShowBarrier;
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // The wizard's own Completed is raised whenever the state machine completes; with no
            // subscriber the null-conditional call does nothing.
            _stateMachine.Completed += () => Completed?.Invoke();
        }

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            // The pack is activated with the Key read back from a License built from the checker
            // and the typed key, not with e.Key directly. Statistics are sent only after Activate
            // returns, and a null statistics sender is skipped. The success-dialog trigger fires
            // before the enter-key view is closed.
            License license = new License(_licenseChecker, e.Key);
            _infinitePack.Activate(license.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(InfinitePackStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Runs on each key change the state machine reports: the key is checked and the result
            // goes straight to the UI service; nothing is activated here.
            var validationResult = _licenseChecker.CheckKey(e.Key, true);
            _packSaleUiService.ApplyKeyValidationResult(validationResult);
        }

        private void ShowBarrier(object sender, EventArgs eventArgs)
        {
            // A new view model and text provider are built on every show, and the wizard passes
            // itself as the barrier handler so the view's accept and shown callbacks reach
            // HandleAccept and HandleShown.
            _packSaleUiService.ShowBarrier(new AudioDurationConstraintPopupViewModel(new AudioDurationConstraintTextProvider()), this);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Each click builds a PaymentInfo with a fresh Guid, so paying twice produces two
            // distinct payment ids for the same offer.
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _fastSpringPaymentSystem.Pay(paymentInfo);
            // Only OfferType.Unlimited maps to the unlimited click event; any other type, such as
            // the OneYear offer the factory builds, is reported as a one-year click.
            if(offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
                _analytics?.HandleEvent(new InfinitePackFastSpringUnlimitedClickEvent());
            else
                _analytics?.HandleEvent(new InfinitePackFastSpringOneYearClickEvent());
            // UrlOpened fires only after Pay and the analytics call return, so an exception from
            // Pay leaves the state machine where it was.
            _stateMachine.Fire(InfinitePackStateMachineTrigger.UrlOpened);
        }

        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Same sequence as the FastSpring handler, but through the PayPal payment system and
            // the PayPal click events.
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);
            if(offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
                _analytics?.HandleEvent(new InfinitePackPayPalUnlimitedClickEvent());
            else
                _analytics?.HandleEvent(new InfinitePackPayPalOneYearClickEvent());
            _stateMachine.Fire(InfinitePackStateMachineTrigger.UrlOpened);
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            // The session id ties this show event to the wizard instance; a second show from the
            // same wizard reports the same id.
            _analytics.HandleEvent(new InfinitePackPurchaseFormShowEvent(_wizardSessionId));
            _packSaleUiService.ShowOffer();
        }

        /// <summary>
        /// The barrier is closed before OfferShow fires, and that is the same trigger
        /// StartWithoutBarrier fires directly, so both start paths converge on the offer.
        /// </summary>
        void IBarrierHandler.HandleAccept()
        {
            _packSaleUiService.CloseBarrier();
            _stateMachine.Fire(InfinitePackStateMachineTrigger.OfferShow);
        }

        void IBarrierHandler.HandleShown()
        {
            // Reports the barrier display when the view says it was shown; ShowBarrier itself only
            // asks the UI service to show it and sends no event.
            _analytics?.HandleEvent(new InfinitePackShowBarrierEvent());
        }

        /// <summary>
        /// These explicit handlers are reachable only through their interfaces, that is, from the
        /// UI service; each turns a user action into a trigger and leaves the reaction to the state
        /// machine's events.
        /// </summary>
        void IOfferResultHandler.HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        void IOfferResultHandler.HandlePayWithPayPal(IOffer offer)
        {
            // The chosen offer is passed with the trigger; the payment handlers above read an
            // offer from OfferAcceptedEventArgs.
            _stateMachine.Fire(InfinitePackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        void IOfferResultHandler.HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        void ICloseHandler.HandleClose()
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.CloseClicked);
        }

        void IEnterKeyResultHandler.HandleKeyChanged(string key)
        {
            // The raw, unvalidated key string is passed as the trigger argument on every change.
            _stateMachine.Fire(InfinitePackStateMachineTrigger.EnterKeyKeyChanged, key);
        }

        void IEnterKeyResultHandler.HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.EnterKeyAccept, key);
        }

        void IEnterKeyResultHandler.HandleGetKeyLink()
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.EnterKeyGetKey);
        }

        void IEnterKeyResultHandler.HandleReactivateKeyLink(string key)
        {
        }

        void IEnterKeyResultHandler.HandleGetFreeKeyLink(string key)
        {
            // This wizard offers no free-key path; any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        public event Action Completed;

        /// <summary>
        /// Skips the barrier and goes straight to the offer; Start instead fires BarrierShow, and
        /// the offer follows only after the user accepts the barrier.
        /// </summary>
        public void StartWithoutBarrier()
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.OfferShow);
        }

        public void Start()
        {
            _stateMachine.Fire(InfinitePackStateMachineTrigger.BarrierShow);
        }

        public void ShowEnterKeyInstalled()
        {
            // The key is read from the pack's current license at call time and sent with the
            // trigger.
            _stateMachine.Fire(InfinitePackStateMachineTrigger.EnterKeyInstalledShow, _infinitePack.GetLicense().Key);
        }
    }
}
