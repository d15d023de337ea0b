/*
 * Drives the Gold pack sale flow through an IGoldPackStateMachine. The public Handle methods are
 * reached through the view models this wizard registers with, and most only fire triggers. The
 * machine answers by raising events that the constructor subscribed to private handlers. Those
 * handlers do the work (opening payment systems, validating or activating keys, showing views,
 * sending analytics), and some fire a follow-up trigger back into the machine. Start picks the
 * first trigger according to whether the pack is installed. State reads the machine's current
 * state, which the payment analytics use to tell the discount path from the normal one.
 */
namespace Monetization.Wizards
{
    using System;
    using Analytics;
    using Analytics.Events.SELVIRO;
    using Common;
    using Common.Features;
    using Common.Models;
    using Common.Tools.License;
    using Monetization.Payments;
    using Packs;
    using ResultHandlers;
    using Services;
    using Services.ReactivateKey;
    using Toggling.Experiments;
    using EventHandler = System.EventHandler;

    public class GoldPackSellingWizard : IGoldPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
    {
        private readonly IPack _goldPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IGoldPackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IReferralSystemService _referralSystemService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly GoldPackPurchaseFormSource _purchaseFormSource;

        /// <summary>
        /// Exposes the UI service through its spy interface, which SendShowDiscountOfferEvent also
        /// uses to read the discount price. The cast throws InvalidCastException if the service
        /// does not implement IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        public GoldPackSellingWizard(IPack goldPack, ILicenseChecker licenseChecker, IGoldPackStateMachine stateMachine,
            IPackSaleUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender, IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem, IAvailableExperimentsRegistry availableExperiments,
            IReactivateKeyService reactivateKeyService, IReferralSystemService referralSystemService,
            IBusinessFeature giraffeDisplayCondition, ICompatibilityChecker inAppCompatibilityChecker, GoldPackPurchaseFormSource purchaseFormSource)
        {
            _goldPack = goldPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _availableExperiments = availableExperiments;
            // The wizard is passed as both handler arguments, so offer and key-entry actions from
            // the views come back to the Handle methods below.
            _packSaleUiService.InitializeViewModels(this, this);
            // Subscriptions are made once, here, before Start can fire any trigger. No handler is
            // unsubscribed in this class, so the machine's events keep referencing this wizard for
            // as long as the machine lives.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.ReferalUrlOpening += ReferalUrlOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // The lambda reads Completed at the moment the machine completes, so handlers attached
            // to the wizard after construction are still notified; with no subscribers nothing
            // happens.
            _stateMachine.Completed += () => { Completed?.Invoke(); };
            _reactivateKeyService = reactivateKeyService;
            _referralSystemService = referralSystemService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _purchaseFormSource = purchaseFormSource;
        }

        public GoldPackSellingState State => _stateMachine.CurrentState;
        /// <summary>
        /// One id per wizard instance, shared by all the show-form events so they can be grouped.
        /// Each payment instead gets its own new Guid.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        private bool IsPurchaseFromCustomWatermark => _purchaseFormSource == GoldPackPurchaseFormSource.FromCustomWatermark;

        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // A fresh Guid identifies each payment attempt, so clicking PayPal twice produces two
            // PaymentInfo objects with different ids.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);
            // Analytics run before UrlOpened is fired because they read State to detect the
            // discount path, and firing a trigger can move the machine to another state.
            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(GoldPackStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            
            // The in-app FastSpring system is used only when the compatibility checker allows it;
            // otherwise the regular FastSpring system receives the same PaymentInfo.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }
            
            SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(GoldPackStateMachineTrigger.UrlOpened);
        }

        private void ReferalUrlOpening(object sender, KeyChangedEventArgs e)
        {
            // Logs the key as typed so far, opens the referral page, then tells the machine the
            // page was opened.
            _analytics.HandleEvent(new GetFreeKeyButtonPressedEvent(e.Key));
            _referralSystemService.NavigateToReferralPage();
            _stateMachine.Fire(GoldPackStateMachineTrigger.OpenedReferalUrl);
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Sends the validation result to the reactivation service and to the view. Unlike the
            // standalone key wizard, it does not check the local activated-keys list.
            var result = _licenseChecker.CheckKey(e.Key, true);
            _reactivateKeyService.HandleKeyValidationResult(result);
            _packSaleUiService.ApplyKeyValidationResult(result);
        }

        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            // Activation and statistics come first. The success trigger is fired before the entry
            // view is closed.
            _goldPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(GoldPackStateMachineTrigger.SuccessDialogShow);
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

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            SendShowOfferEvent();
            _packSaleUiService.ShowOffer();
        }

        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            // When the discount condition does not apply, the discount step is skipped by firing
            // CloseClicked, the same trigger a user closing the form produces, and no discount
            // analytics are sent.
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent();
                _packSaleUiService.ShowDiscountOffer();
            }
            else
            {
                HandleClose();
            }
        }

        public event Action Completed;

        public void HandleClose()
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.EnterKeyGetKey);
        }

        public void HandleReactivateKeyLink(string key)
        {
            // Reactivation bypasses the state machine. On success the pack is activated and the
            // entry view closed without firing any trigger, so no success dialog is requested; on
            // failure nothing changes.
            if(_reactivateKeyService.TryReactivateKey(key))
            {
                _goldPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            _stateMachine.Fire(GoldPackStateMachineTrigger.EnterKeyGetFreeKey, key);
        }

        public void Start()
        {
            // An installed pack opens straight on the installed-key view with its current license
            // key; otherwise the flow starts from the offer.
            if (_goldPack.IsInstalled)
            {
                _stateMachine.Fire(GoldPackStateMachineTrigger.EnterKeyInstalledShow, _goldPack.GetLicense().Key);
            }
            else
            {
                _stateMachine.Fire(GoldPackStateMachineTrigger.OfferShow);
            }
        }

        private void SendShowOfferEvent()
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Gold Pack"));

            // Every show sends the generic ShowPackOfferEvent, then exactly one wizard-show event
            // chosen by purchase source. Any source not listed falls to the plain
            // GoldPackShowWizardEvent.
            IEvent showWizardEvent;
            switch (_purchaseFormSource)
            {
                case GoldPackPurchaseFormSource.FromMenu:
                    showWizardEvent = new GoldPackShowWizardFromMenuEvent(_wizardSessionId);
                    break;
                case GoldPackPurchaseFormSource.FromAds:
                    showWizardEvent = new GoldPackShowWizardFromAdsEvent(_wizardSessionId);
                    break;
                case GoldPackPurchaseFormSource.FromDvd:
                    showWizardEvent = new GoldPackShowWizardFromDvdEvent(_wizardSessionId);
                    break;
                case GoldPackPurchaseFormSource.FromConversion:
                    showWizardEvent = new GoldPackShowWizardFromConversionEvent(_wizardSessionId);
                    break;
                case GoldPackPurchaseFormSource.FromCustomWatermark:
                    showWizardEvent = new GoldPackShowWizardFromCustomWatermarkEvent(_wizardSessionId);
                    break;
                default:
                    showWizardEvent = new GoldPackShowWizardEvent(_wizardSessionId);
                    break;
            }

            _analytics.HandleEvent(showWizardEvent);
        }

        private void SendShowDiscountOfferEvent()
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Gold Pack"));
            _analytics.HandleEvent(new GiraffeGoldPackShowFormEvent(_wizardSessionId));
            // The price comes from the discount offer view model, reached through the spy
            // property, rather than from the discount price provider.
            _analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(_wizardSessionId, "Gold Pack", PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // A discount purchase sends the Giraffe events whatever the offer type. Otherwise only
            // OneYear and Unlimited offers get a per-type event, and other types get none here.
            if (State == GoldPackSellingState.OpenPayPalUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeGoldPackPayPalClickEvent());
                _analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("paypal", "Gold Pack", offerAcceptedEventArgs.Offer.Price));
            }
            else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
            {
                _analytics.HandleEvent(new GoldPackPayPalOneYearClickEvent(IsPurchaseFromCustomWatermark));
            }
            else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
            {
                _analytics.HandleEvent(new GoldPackPayPalUnlimitedClickEvent(IsPurchaseFromCustomWatermark));
            }

            // Example: a OneYear offer on the normal path sends GoldPackPayPalOneYearClickEvent,
            // then ClickPaymentButtonEvent("Gold Pack", "PP", "OneYear"). On the discount path the
            // same offer sends the two Giraffe events, then ClickPaymentButtonEvent("Giraffe Gold
            // Pack", "PP", "OneYear").
            var analyticsEvent = State == GoldPackSellingState.OpenPayPalUrlFromDiscount
                ? new ClickPaymentButtonEvent("Giraffe Gold Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
                : new ClickPaymentButtonEvent("Gold Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString());
            _analytics.HandleEvent(analyticsEvent);
        }

        private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Mirrors the PayPal analytics. The discount path is detected from
            // OpenFastSpringUrlFromDiscount, the payment method is reported as "card", and the
            // provider code in the final event is "FS".
            if (State == GoldPackSellingState.OpenFastSpringUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeGoldPackFastSpringClickEvent());
                _analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("card", "Gold Pack", offerAcceptedEventArgs.Offer.Price));
            }
            else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
            {
                _analytics.HandleEvent(new GoldPackFastSpringOneYearClickEvent(IsPurchaseFromCustomWatermark));
            }
            else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
            {
                _analytics.HandleEvent(new GoldPackFastSpringUnlimitedClickEvent(IsPurchaseFromCustomWatermark));
            }

            var analyticsEvent = State == GoldPackSellingState.OpenFastSpringUrlFromDiscount
                ? new ClickPaymentButtonEvent("Giraffe Gold Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
                : new ClickPaymentButtonEvent("Gold Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(analyticsEvent);
        }
    }
}
