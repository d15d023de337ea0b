/*
 * Runs the sale of the web pack as a flow driven by a state machine: showing the offer, an
 * optional Giraffe discount offer, the payment button clicks, key entry and validation, activation
 * and the success dialog. The public Handle* methods only fire state machine triggers. The state
 * machine raises events, and the private handlers subscribed in the constructor do the work: they
 * call the UI service, the payment systems, the license checker and the pack, and they send
 * analytics tagged with this wizard's session id. Several handlers fire follow-up triggers
 * themselves. Call Start to begin. Completed is raised when the state machine reports completion.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Features;
using Common.DravotoDialogs;
using Common.Models;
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
    /// Implements the UI handler interfaces itself, so the view models call back into this object,
    /// and it exposes spy members (PackSaleUiService, State) that read its internal state.
    /// </summary>
    public class WebPackSellingWizard : IWebPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
    {
        private readonly IPack _webPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IWebPackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;

        /// <summary>
        /// One id is created for each wizard instance and tags every wizard-level analytics event,
        /// so all events from one selling session can be grouped. Each payment gets its own
        /// separate Guid.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IAvailableExperimentsRegistry _availableExperiments;

        public WebPackSellingWizard(IPack webPack,
            ILicenseChecker licenseChecker,
            IWebPackStateMachine stateMachine,
            IPackSaleUiService packSaleUiService,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IPaymentSystem inAppFastSpringPaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IAvailableExperimentsRegistry availableExperiments)
        {
            _webPack = webPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;

            // The wizard passes itself as the handler for user actions before any trigger is
            // fired, so the view models exist and can report back by the time Start shows the
            // first form.
            _packSaleUiService.InitializeViewModels(this, this);

            // Every screen change goes through these subscriptions. A state machine event without
            // a handler here would change state without updating the UI.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Re-raises completion to the wizard's own subscribers. The null-conditional call
            // makes it a no-op when nobody is listening.
            _stateMachine.Completed += () => Completed?.Invoke();
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _availableExperiments = availableExperiments;
        }

        public event Action Completed;

        /// <summary>
        /// Casts the stored service to its spy interface on every read. An explicit cast throws
        /// InvalidCastException if the service does not implement IPackSaleUiServiceSpy, and
        /// SendShowDiscountOfferEvent depends on this property.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService
        {
            get { return (IPackSaleUiServiceSpy)_packSaleUiService; }
        }
        public WebPackSellingState State
        {
            get { return _stateMachine.CurrentState; }
        }

        /// <summary>
        /// Handles the PayPal branch. It starts the payment for the accepted offer with a new
        /// payment id, records the click, then fires UrlOpened to move on.
        /// </summary>
        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);
            // Analytics must run before UrlOpened is fired, because it reads State to tell a click
            // on the discount form from a click on the regular form. Firing first would change the
            // state and mislabel the event.
            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(WebPackStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            // Card payments use the in-app FastSpring system when the compatibility checker allows
            // it, and fall back to the regular FastSpring system otherwise. The offer and payment
            // id are the same in both cases.
            if (_inAppCompatibilityChecker.IsCompatible())
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            else
                _fastSpringPaymentSystem.Pay(paymentInfo);

            SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);
            // As in the PayPal path, the state is advanced only after the analytics have read the
            // current state.
            _stateMachine.Fire(WebPackStateMachineTrigger.UrlOpened);
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Passing true lets the checker accept a key issued for any UI version. Validation
            // runs on every key change, and the same result goes to both the reactivation service
            // and the UI.
            var ALLOWED_TO_ACTIVATE_ANY_UI_VERSION = true;
            var licenseState = _licenseChecker.CheckKey(e.Key, ALLOWED_TO_ACTIVATE_ANY_UI_VERSION);
            _reactivateKeyService.HandleKeyValidationResult(licenseState);
            _packSaleUiService.ApplyKeyValidationResult(licenseState);
        }

        /// <summary>
        /// Activates the pack first, then fires SuccessDialogShow, and closes the key entry form
        /// only afterwards. The statistics sender may be null, in which case no activation
        /// statistic is sent.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _webPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(WebPackStateMachineTrigger.SuccessDialogShow);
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

        /// <summary>
        /// When the Giraffe condition does not apply, the discount step is skipped by firing
        /// CloseClicked, exactly as if the user had closed the form. No discount analytics are sent
        /// in that case.
        /// </summary>
        private void ShowDiscountOffer(object sender, EventArgs e)
        {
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

        /// <summary>
        /// This is also called internally by ShowDiscountOffer. The state machine decides what a
        /// close means in the current state.
        /// </summary>
        public void HandleClose()
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.EnterKeyTyping, key);
        }
        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.EnterKeyAccept, key);
        }
        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Reactivation bypasses the state machine. On success it activates the pack and closes key
        /// entry directly, so no SuccessDialogShow trigger is fired and the state stays where it
        /// was. When TryReactivateKey returns false, nothing happens.
        /// </summary>
        public void HandleReactivateKeyLink(string key){
            if(_reactivateKeyService.TryReactivateKey(key)){
                _webPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        /// <summary>
        /// Entry point of the flow. The OfferShow trigger leads to ShowOffer, which sends the show
        /// analytics and then displays the offer.
        /// </summary>
        public void Start()
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.OfferShow);
        }

        /// <summary>
        /// Reads the key from the pack's current license and passes it with the trigger, so the
        /// "installed" form shows the key already active.
        /// </summary>
        public void ShowEnterKeyInstalled()
        {
            _stateMachine.Fire(WebPackStateMachineTrigger.EnterKeyInstalledShow, _webPack.GetLicense().Key);
        }

        public void HandleGetFreeKeyLink(string key)
        {
            throw new NotSupportedException();
        }

        private void SendShowOfferEvent()
        {
            _analytics.HandleEvent(new WebPackShowOfferEvent(_wizardSessionId));
            _analytics.HandleEvent(new ShowPackOfferEvent("Web Pack"));         
        }

        private void SendShowDiscountOfferEvent()
        {
            _analytics.HandleEvent(new GiraffeWebPackShowFormEvent(_wizardSessionId));
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Web Pack"));
            // The price is read from the discount view model through the spy cast, so the discount
            // view model must already exist when the discount form is shown.
            _analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(_wizardSessionId, "Web Pack", PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // The Giraffe-specific events are sent only when the click came from the discount
            // form's PayPal state. Every other state is reported as a regular web pack click.
            if(State == WebPackSellingState.OpenPayPalUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeWebPackPayPalClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
                _analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("paypal", "Web Pack", offerAcceptedEventArgs.Offer.Price));

            }
            else
            {
                _analytics.HandleEvent(new WebPackPayPalClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
            }

            // The form type is decided again from the same state check, so the generic click event
            // carries "Giraffe Web Pack" only for discount-form clicks.
            var formType = State == WebPackSellingState.OpenPayPalUrlFromDiscount ? "Giraffe Web Pack" : "Web Pack";
            ClickPaymentButtonEvent clickPaymentButtonEvent =  new ClickPaymentButtonEvent(formType, "PP", offerAcceptedEventArgs.Offer.Type.ToString());
            _analytics.HandleEvent(clickPaymentButtonEvent);
        }

        private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Same split as for PayPal. The discount-form state decides between the Giraffe events
            // and the regular web pack click event.
            if (State == WebPackSellingState.OpenFastSpringUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeWebPackFastspringClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
                _analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("card", "Web Pack", offerAcceptedEventArgs.Offer.Price));
            }
            else
            {
                _analytics.HandleEvent(new WebPackFastspringClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
            }

            var formType = State == WebPackSellingState.OpenFastSpringUrlFromDiscount ? "Giraffe Web Pack" : "Web Pack";
            ClickPaymentButtonEvent clickPaymentButtonEvent = new ClickPaymentButtonEvent(formType, "FS", offerAcceptedEventArgs.Offer.Type.ToString());
            _analytics.HandleEvent(clickPaymentButtonEvent);
        }
    }
}
