/*
 * Runs one Mega Pack purchase session by turning UI callbacks into state-machine triggers and
 * reacting to the machine's events with UI, payment and analytics work. The offer, close and
 * key-entry handlers only fire triggers. The machine then raises events, and the private handlers
 * subscribed in the constructor do the actual work. Start chooses the first trigger depending on
 * whether the pack is already installed. One Guid per instance tags every Mega Pack wizard
 * analytics event from the session, and the machine's Completed is relayed to the wizard's own
 * Completed event.
 */
using System;
using Analytics;
using Analytics.Events;
using Analytics.Events.SELVIRO;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Toggling.Experiments;

namespace Monetization.Wizards
{
    /// <summary>
    /// The wizard implements the offer, close and enter-key handler interfaces itself, so the view
    /// models built by the UI service call straight back into this instance.
    /// </summary>
    public class MegaPackSellingWizard : IMegaPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
    {
        /// <summary>
        /// Fixed for the lifetime of this wizard and passed to each session-scoped analytics event
        /// below, so a new wizard from the factory gets a new id.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        private readonly IPack _megaPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IMegaPackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// The PayPal system serves the PayPal button. The two FastSpring systems are chosen
        /// between at payment time by _inAppCompatibilityChecker.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly MegaPackPurchaseFormSource _purchaseFormSource;

        /// <summary>
        /// Casts the injected UI service on each access. The cast throws InvalidCastException if
        /// that service does not implement IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        public MegaPackSellingWizard(
            IPack megaPack, ILicenseChecker licenseChecker, IMegaPackStateMachine stateMachine,
            IPackSaleUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender, IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService,
            IAvailableExperimentsRegistry availableExperiments,
            MegaPackPurchaseFormSource purchaseFormSource)
        {
            _megaPack = megaPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;

            // Hands this instance to the UI service for both handler roles it takes, which is how
            // UI actions reach the explicit interface methods below.
            _packSaleUiService.InitializeViewModels(this, this);
            // The private handlers run only through these subscriptions. They are made in the
            // constructor, so they exist before Start can fire the first trigger.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Re-raises the machine's completion through the wizard's own event. The
            // null-conditional call makes it a no-op when nobody has subscribed.
            _stateMachine.Completed += () => { Completed?.Invoke(); };

            _reactivateKeyService = reactivateKeyService;
            _availableExperiments = availableExperiments;
            _purchaseFormSource = purchaseFormSource;
        }

        /// <summary>
        /// Read straight from the machine on each access, so it always shows the machine's current
        /// state.
        /// </summary>
        public MegaPackSellingState State => _stateMachine.CurrentState;

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        /// <summary>
        /// Order of steps: activate the pack with the accepted key, report the activation if a
        /// statistics sender was given (it may be null), fire SuccessDialogShow so the machine can
        /// raise SuccessDialog, then close the key-entry UI.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _megaPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(MegaPackStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        /// <summary>
        /// Runs on every key edit relayed by the machine. The same validation result object goes
        /// first to the reactivation service and then to the UI.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            KeyValidationResult result = _licenseChecker.CheckKey(e.Key, true);
            _reactivateKeyService.HandleKeyValidationResult(result);
            _packSaleUiService.ApplyKeyValidationResult(result);
        }

        /// <summary>
        /// Each PayPal attempt gets a fresh payment Guid with the accepted offer. The steps are
        /// payment, then analytics, then UrlOpened to advance the machine.
        /// </summary>
        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);

            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(MegaPackStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            // Evaluated on every FastSpring payment rather than cached. True routes the payment to
            // the in-app system, false to the regular FastSpring system.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }

            SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(MegaPackStateMachineTrigger.UrlOpened);
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            SendShowOfferEvent();
            _packSaleUiService.ShowOffer();
        }

        /// <summary>
        /// If the pack is installed, fires EnterKeyInstalledShow with the installed license key,
        /// and the early return keeps the offer from being shown too. Otherwise fires OfferShow,
        /// which leads to ShowOffer sending analytics and opening the offer.
        /// </summary>
        public void Start()
        {
            if (_megaPack.IsInstalled)
            {
                _stateMachine.Fire(MegaPackStateMachineTrigger.EnterKeyInstalledShow, _megaPack.GetLicense().Key);
                return;
            }

            _stateMachine.Fire(MegaPackStateMachineTrigger.OfferShow);
        }

        public event Action Completed;

        /// <summary>
        /// The explicit interface methods are reachable only through their interfaces and do
        /// nothing but fire a trigger, passing the offer or key as the trigger argument.
        /// </summary>
        void IOfferResultHandler.HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        void IOfferResultHandler.HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        void IOfferResultHandler.HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        void ICloseHandler.HandleClose()
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.CloseClicked);
        }

        void IEnterKeyResultHandler.HandleKeyChanged(string key)
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.EnterKeyTyping, key);
        }

        void IEnterKeyResultHandler.HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.EnterKeyAccept, key);
        }

        void IEnterKeyResultHandler.HandleGetKeyLink()
        {
            _stateMachine.Fire(MegaPackStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Bypasses the state machine entirely. On successful reactivation it activates and reports
        /// the key as KeyEnterAccept does but shows no success dialog. On failure nothing happens
        /// here.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _megaPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends two events. The first is the generic pack offer event. The second is a session
        /// event chosen by purchase source, and any source other than FromMenu or FromAds gets
        /// MegaPackShowWizardEvent. Example: FromAds sends ShowPackOfferEvent("Mega Pack") and then
        /// MegaPackShowWizardFromAdsEvent(_wizardSessionId).
        /// </summary>
        private void SendShowOfferEvent()
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Mega Pack"));

            IEvent showWizardEvent;
            switch (_purchaseFormSource)
            {
                case MegaPackPurchaseFormSource.FromMenu:
                    showWizardEvent = new MegaPackShowWizardFromMenuEvent(_wizardSessionId);
                    break;

                case MegaPackPurchaseFormSource.FromAds:
                    showWizardEvent = new MegaPackShowWizardFromAdsEvent(_wizardSessionId);
                    break;

                default:
                    showWizardEvent = new MegaPackShowWizardEvent(_wizardSessionId);
                    break;
            }

            _analytics.HandleEvent(showWizardEvent);
        }

        /// <summary>
        /// Only Subscription and Unlimited offers get a session-scoped PayPal event, but every
        /// offer type gets the ClickPaymentButtonEvent. Example: an Unlimited offer sends
        /// MegaPackPayPalUnlimitedClickEvent and then ClickPaymentButtonEvent("Mega Pack", "PP",
        /// "Unlimited").
        /// </summary>
        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            switch (offerAcceptedEventArgs.Offer.Type)
            {
                case OfferType.Subscription:
                    _analytics.HandleEvent(new MegaPackPayPalOneYearClickEvent(_wizardSessionId));
                    break;

                case OfferType.Unlimited:
                    _analytics.HandleEvent(new MegaPackPayPalUnlimitedClickEvent(_wizardSessionId));
                    break;
            }

            _analytics.HandleEvent(new ClickPaymentButtonEvent("Mega Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString()));
        }

        /// <summary>
        /// Same mapping as the PayPal method, using FastSpring events and "FS". Example: a
        /// Subscription offer sends MegaPackFastSpringOneYearClickEvent and then
        /// ClickPaymentButtonEvent("Mega Pack", "FS", "Subscription").
        /// </summary>
        private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            if (offerAcceptedEventArgs.Offer.Type == OfferType.Subscription)
            {
                _analytics.HandleEvent(new MegaPackFastSpringOneYearClickEvent(_wizardSessionId));
            }
            else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
            {
                _analytics.HandleEvent(new MegaPackFastSpringUnlimitedClickEvent(_wizardSessionId));
            }

            _analytics.HandleEvent(new ClickPaymentButtonEvent("Mega Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString()));
        }
    }
}
