/*
 * Sells a pack that is not yet installed. Start opens the offer, the state machine's events drive
 * the UI service, payments and pack activation, and the public Handle methods feed user actions
 * back as triggers. There is no barrier step, and Start does nothing when the pack is already
 * installed. FastSpring checkout picks the in-app system when it is compatible, and reactivating
 * an existing key activates the pack without going through the state machine. An optional
 * single-payment-button experiment, looked up once in the constructor, adds extra analytics only
 * when it is present.
 */
using System;
using Analytics;
using Analytics.Events.FVD;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.KingLevel;
using Monetization.Services.ReactivateKey;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Monetization.Wizards
{
    /// <summary>
    /// Sells a pack through the king level flow. It uses the same split as the infinite pack
    /// wizard, adding reactivation of existing keys and an in-app FastSpring checkout. The spy
    /// interface exposes the UI service.
    /// </summary>
    public class PackThroughKingLevelSellingWizard : IPackThroughKingLevelSellingWizard, IOfferResultHandler, ICloseHandler,
        IEnterKeyResultHandler, IPackThroughKingLevelSellingWizardSpy
    {
        private readonly IPack _sellingPack;
        private readonly IAnalytics _analytics;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IKingLevelSaleStateMachine _stateMachine;
        private readonly IKingLevelSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IKingLevelEventsFactory _kingLevelEventsFactory;
        /// <summary>
        /// One id per wizard instance; it is attached to the single-button experiment show event
        /// sent by Start.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        /// <summary>
        /// May be null; every use checks it first, so without the experiment only the regular
        /// analytics events are sent.
        /// </summary>
        private readonly IExperiment<SinglePaymentButtonExperimentVariants> _singlePaymentButtonExperiment;

        public PackThroughKingLevelSellingWizard(IPack sellingPack, IAnalytics analytics, ILicenseChecker licenseChecker, IKingLevelSaleStateMachine stateMachine, IKingLevelSaleUiService packSaleUiService,
            IKeyActivationStatisticsSender keyActivationStatisticsSender, IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem, ICompatibilityChecker inAppCompatibilityChecker, IReactivateKeyService reactivateKeyService,
            IKingLevelEventsFactory kingLevelEventsFactory, IAvailableExperimentsRegistry availableExperiments)
        {
            _sellingPack = sellingPack;
            _analytics = analytics;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            // Registers this wizard as the handler for the views; their callbacks land on the
            // public Handle methods below.
            _packSaleUiService.InitializeViewModels(this, this);

            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Completed and OfferDeclined are re-raised from the state machine; either does
            // nothing without a subscriber.
            _stateMachine.Completed += () => Completed?.Invoke();
            _stateMachine.OfferDeclined += () => OfferDeclined?.Invoke();

            _reactivateKeyService = reactivateKeyService;
            _kingLevelEventsFactory = kingLevelEventsFactory;
            _availableExperiments = availableExperiments;
            // Queried once here, so the experiment and its variant stay fixed for the wizard's
            // lifetime.
            _singlePaymentButtonExperiment = _availableExperiments.Get<SinglePaymentButtonExperiment, SinglePaymentButtonExperimentVariants>(null);
        }

        public event Action Completed;
        public event Action OfferDeclined; 

        public KingLevelSellingState State
        {
            // Read live from the state machine, so it reflects the last trigger processed.
            get { return _stateMachine.CurrentState; }
        }

        public IKingLevelSaleUiServiceSpy PackSaleUiService
        {
            // A direct cast: if the injected UI service does not implement the spy interface,
            // reading this property throws InvalidCastException.
            get { return (IKingLevelSaleUiServiceSpy)_packSaleUiService; }
        }

        public void HandleClose()
        {
            // The closed event is sent before the trigger fires, so it is reported whatever the
            // state machine then does with the close.
            _analytics.HandleEvent(_kingLevelEventsFactory.CreateKingLevelClosedEvent());
            _stateMachine.Fire(KingLevelStateMachineTrigger.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(KingLevelStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            // The is-object pattern is a null test: the experiment click event is sent only when
            // the experiment was found, and the trigger fires in both cases.
            if(_singlePaymentButtonExperiment is object)
                _analytics.HandleEvent(ClickPayOnSinglePaymentButtonExperimentEvent.WithPayPal(_singlePaymentButtonExperiment.Variant));

            _stateMachine.Fire(KingLevelStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithFastSpring(IOffer offer)
        {
            if(_singlePaymentButtonExperiment is object)
                _analytics.HandleEvent(ClickPayOnSinglePaymentButtonExperimentEvent.WithFastSpring(_singlePaymentButtonExperiment.Variant));

            _stateMachine.Fire(KingLevelStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(KingLevelStateMachineTrigger.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(KingLevelStateMachineTrigger.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(KingLevelStateMachineTrigger.EnterKeyGetKey);
        }

        public void HandleReactivateKeyLink(string key)
        {
            // Bypasses the state machine. On success the pack is activated, statistics are sent
            // and the enter-key view is closed, but no success-dialog trigger fires as it does in
            // KeyEnterAccept. When reactivation fails nothing happens and the view stays open.
            bool isKeyReactivated = _reactivateKeyService.TryReactivateKey(key);
            if(isKeyReactivated)
            {
                _sellingPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            // No free-key path in this flow; any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        public void Start()
        {
            // If the pack is already installed, Start sends no events and fires no trigger, so it
            // raises neither Completed nor OfferDeclined.
            if(!_sellingPack.IsInstalled)
            {
                // The experiment show event is sent before the opened event, and both go out
                // before OfferShow fires.
                if(_singlePaymentButtonExperiment is object)
                    _analytics.HandleEvent(new ShowPackOfferWithSingleButtonExperimentEvent(_singlePaymentButtonExperiment.Variant.ToString(), _wizardSessionId));

                _analytics.HandleEvent(_kingLevelEventsFactory.CreateKingLevelOpenedEvent());
                _stateMachine.Fire(KingLevelStateMachineTrigger.OfferShow);
            }
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            // Sends no analytics itself; Start sends the opened event before it fires OfferShow.
            _packSaleUiService.ShowOffer();
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);
            // The click event is the same for every offer type, unlike the infinite-pack wizard,
            // which picks it by OfferType.
            _analytics.HandleEvent(_kingLevelEventsFactory.CreateKingLevelPayPalUnlimitedClickEvent());
            _stateMachine.Fire(KingLevelStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            PaymentInfo paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            // The in-app FastSpring system is used when the compatibility check passes, and the
            // external one otherwise. The same analytics event and the same UrlOpened trigger
            // follow either way.
            if(_inAppCompatibilityChecker.IsCompatible())
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            else
                _fastSpringPaymentSystem.Pay(paymentInfo);
            _analytics.HandleEvent(_kingLevelEventsFactory.CreateKingLevelFastSpringUnlimitedClickEvent());
            _stateMachine.Fire(KingLevelStateMachineTrigger.UrlOpened);
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // The validation result reaches the reactivation service before the UI service, so the
            // service has seen the latest result by the time the view updates.
            KeyValidationResult validationResult = _licenseChecker.CheckKey(e.Key, true);
            _reactivateKeyService.HandleKeyValidationResult(validationResult);
            _packSaleUiService.ApplyKeyValidationResult(validationResult);
        }

        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            // The typed key is activated as is, with no License wrapper. Statistics follow only if
            // Activate returns, and the success-dialog trigger fires before the enter-key view
            // closes.
            _sellingPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(KingLevelStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }
    }
}
