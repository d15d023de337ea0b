/*
 * Runs one pack-sale dialog flow by pairing a state machine with UI, payment, key and analytics
 * services. The state machine decides what happens next and raises events. The private handlers
 * react by showing views, starting payments, activating keys or sending analytics, and some of
 * them fire the next trigger back into the machine. User actions arrive through the explicit
 * handler-interface methods, which mostly turn into triggers. One sales-pipeline payment parameter
 * stays on the shared builder from the moment the barrier is shown until the machine completes.
 */
using Analytics;
using Analytics.Events.FVD;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using System;
using Common.Models;
using Common.Features;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;
using Toggling.Experiments.FvdSoftOfferwallExperiment;

namespace Monetization.Wizards.Downloader
{
    public class PremiumPackSellingWizard
        : IPremiumPackSellingWizard,
        IOfferResultHandler,
        ICloseHandler,
        IEnterKeyResultHandler,
        IBarrierHandler,
        IGiftHandler,
        IPackSellingWizardSpy
    {
        /// <summary>
        /// Key of the payment parameter that IBarrierHandler.HandleShown sets to "from_barrier" and
        /// that the Completed subscription removes.
        /// </summary>
        private const string FvdPremiumPackSalesPipelineString = "fvd_premium_pack_sales_pipeline";
        private readonly IPack _premiumPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IPremiumPackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IGift _unlimitedDownloadsGift;
        private readonly IAnalytics _analytics;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly PackType _packType;
        /// <summary>
        /// Fetched once in the constructor. Its variant tags the show and pay-click analytics
        /// events below.
        /// </summary>
        private readonly IExperiment<SinglePaymentButtonExperimentVariants> _singlePaymentButtonExperiment;

        public PremiumPackSellingWizard(
            IPack premiumPack,
            ILicenseChecker licenseChecker,
            IPremiumPackStateMachine stateMachine,
            IPackSaleUiService packSaleUiService,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IGift unlimitedDownloadsGift,
            IAnalytics analytics,
            IPaymentParametersBuilder paymentParametersBuilder,
            IAvailableExperimentsRegistry availableExperiments,
            PackType packType)
        {
            _premiumPack = premiumPack;

            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;

            // The wizard hands itself to the UI service in both argument positions. The explicit
            // interface methods further down are what it provides in those roles.
            _packSaleUiService.InitializeViewModels(this, this);

            // Each state-machine event is mapped to exactly one private handler. An event left
            // unsubscribed here has no effect through this wizard.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.BarrierShow += ShowBarrier;
            _stateMachine.GiftShow += ShowGift;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;

            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // The outer Completed subscribers run first, while the pipeline parameter is still on
            // the builder. Only then is it removed, so later payments through the same builder do
            // not carry "from_barrier".
            _stateMachine.Completed += () =>
            {
                Completed?.Invoke();
                _paymentParametersBuilder.RemoveAdditionalParameter(FvdPremiumPackSalesPipelineString);
            };
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _unlimitedDownloadsGift = unlimitedDownloadsGift;
            _analytics = analytics;
            _singlePaymentButtonExperiment = availableExperiments.Get<SinglePaymentButtonExperiment, SinglePaymentButtonExperimentVariants>();
            _paymentParametersBuilder = paymentParametersBuilder;
            _availableExperiments = availableExperiments;
            _packType = packType;
        }

        /// <summary>
        /// Read directly from the state machine, so it reflects every trigger fired so far and is
        /// never cached here.
        /// </summary>
        public PremiumPackSellingState State => _stateMachine.CurrentState;

        public event Action Completed;
        
        /// <summary>
        /// If the pack is already installed, the offer is skipped and the flow goes to the
        /// installed-key view with the key of the current license. Otherwise the flow starts at the
        /// offer.
        /// </summary>
        public void Start()
        {
            if (_premiumPack.IsInstalled)
            {
                _stateMachine.Fire(PremiumPackStateMachineTrigger.EnterKeyInstalledShow,
                    _premiumPack.GetLicense().Key);
                return;
            }

            _stateMachine.Fire(PremiumPackStateMachineTrigger.OfferShow);
        }
        
        /// <summary>
        /// Field initializers run before the constructor body, so this id is set once per wizard.
        /// All show-offer and discount-show events from one wizard carry the same id.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        /// <summary>
        /// Starts the flow at the barrier instead of the offer. Accepting the barrier in
        /// IBarrierHandler.HandleAccept closes it and fires OfferShow.
        /// </summary>
        public void StartWithBarrier()
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.BarrierShow);
        }

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }
        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        /// <summary>
        /// Activates the pack and reports the key before firing SuccessDialogShow. The enter-key
        /// view is closed only after that trigger. When the statistics sender is null, the report
        /// is skipped.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _premiumPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(PremiumPackStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        /// <summary>
        /// Runs on each key change. The validation result goes to the reactivation service before
        /// the UI, so that service sees every result the user sees.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            var keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);

            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        /// <summary>
        /// The current state separates a normal pay click from one made on the discount offer. In
        /// any other state no click event is sent, but the payment still starts. Each payment gets
        /// a new Guid. If Pay throws, UrlOpened is not fired.
        /// </summary>
        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            if (_stateMachine.CurrentState == PremiumPackSellingState.OpenFastSpringUrl)
            {
                _analytics.HandleEvent(ClickPayOnSinglePaymentButtonExperimentEvent.WithFastSpring(_singlePaymentButtonExperiment.Variant));
            }
            else if (_stateMachine.CurrentState == PremiumPackSellingState.OpenFastSpringUrlFromDiscount)
            {
                _analytics.HandleEvent(ClickDiscountPayOnSinglePaymentButtonExperimentEvent.WithFastSpring(_singlePaymentButtonExperiment.Variant));
            }

            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _fastSpringPaymentSystem.Pay(paymentInfo);
            _stateMachine.Fire(PremiumPackStateMachineTrigger.UrlOpened);
        }

        /// <summary>
        /// Mirrors the FastSpring handler, but checks the PayPal states and pays through the PayPal
        /// system.
        /// </summary>
        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            if (_stateMachine.CurrentState == PremiumPackSellingState.OpenPayPalUrl)
            {
                _analytics.HandleEvent(ClickPayOnSinglePaymentButtonExperimentEvent.WithPayPal(_singlePaymentButtonExperiment.Variant));
            }
            else if (_stateMachine.CurrentState == PremiumPackSellingState.OpenPayPalUrlFromDiscount)
            {
                _analytics.HandleEvent(ClickDiscountPayOnSinglePaymentButtonExperimentEvent.WithPayPal(_singlePaymentButtonExperiment.Variant));
            }

            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);
            _stateMachine.Fire(PremiumPackStateMachineTrigger.UrlOpened);
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        /// <summary>
        /// When the condition is not applicable, the flow ends exactly as if the user had clicked
        /// close, by firing CloseClicked.
        /// </summary>
        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            if (_giraffeDisplayCondition.IsApplicable())
            {
                _analytics.HandleEvent(new ShowDiscountOfferWithSinglePaymentButtonExperimentEvent(_singlePaymentButtonExperiment.Variant, _wizardSessionId));
                _packSaleUiService.ShowDiscountOffer();
            }
            else
            {
                HandleClose();
            }
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new ShowPackOfferWithSingleButtonExperimentEvent(_singlePaymentButtonExperiment.Variant.ToString(), _wizardSessionId));

            // The offerwall analytics is sent only for the Premium pack type. The conversion and
            // remove-branding factories pass other types.
            if (_packType == PackType.Premium)
            {
                _analytics.HandleEvent(new FvdShowPurchaseWithOfferwall(_availableExperiments.Get<FvdSoftOfferwallExperiment, FvdSoftOfferwallExperimentVariants>().Variant));

                // The barrier analytics event is sent only when the state machine passes
                // OfferShownEventArgs with BarrierWasShow set. Plain EventArgs count as "no
                // barrier".
                if (e is OfferShownEventArgs offerShownEventArgs && offerShownEventArgs.BarrierWasShow)
                {
                    _analytics.HandleEvent(new FvdShowPurchaseFromSoftOfferwall());
                }
            }

            _packSaleUiService.ShowOffer();
        }

        private void ShowBarrier(object sender, EventArgs eventArgs)
        {
            _analytics.HandleEvent(new FvdSoftOfferwallShowEvent());

            // Passes this wizard as the barrier handler, so IBarrierHandler.HandleShown and
            // HandleAccept below react to this popup.
            _packSaleUiService.ShowBarrier(new VideoDurationConstraintPopupViewModel(
                    new VideoDurationConstraintTextProvider()),
                this);
        }

        private void ShowGift(object sender, EventArgs e)
        {
            // Once the gift has been obtained, the popup is not shown again.
            // IGiftHandler.HandleShown calls Obtain, so the first display is what marks the gift.
            if (_unlimitedDownloadsGift.IsObtained)
            {
                return;
            }

            _packSaleUiService.ShowGift(new UnlimitedDownloadsGiftPopupViewModel(new UnlimitedDownloadsGiftTextProvider()), this);
        }

        void IOfferResultHandler.HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        void IOfferResultHandler.HandlePayWithPayPal(IOffer offer)
        {
            // The chosen offer travels with the trigger as its parameter. The payment handlers
            // read an offer from OfferAcceptedEventArgs.
            _stateMachine.Fire(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        void IOfferResultHandler.HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        void IEnterKeyResultHandler.HandleKeyChanged(string key)
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.EnterKeyTyping, key);
        }

        void IEnterKeyResultHandler.HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.EnterKeyAccept, key);
        }

        void IEnterKeyResultHandler.HandleGetKeyLink()
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.EnterKeyGetKey);
        }

        void IEnterKeyResultHandler.HandleReactivateKeyLink(string key)
        {
            // Unlike KeyEnterAccept, a successful reactivation activates the pack and closes the
            // enter-key view without firing any trigger, so no success dialog is requested. If
            // reactivation fails, nothing happens here.
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _premiumPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        void IEnterKeyResultHandler.HandleGetFreeKeyLink(string key)
        {
            // This wizard has no free-key path, so any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        void IBarrierHandler.HandleShown()
        {
            // Tags payments made after the barrier was shown. The tag stays on the shared builder
            // until the Completed subscription removes it.
            _paymentParametersBuilder.SetAdditionalParameter(FvdPremiumPackSalesPipelineString, "from_barrier");
        }

        void IBarrierHandler.HandleAccept()
        {
            _packSaleUiService.CloseBarrier();
            _stateMachine.Fire(PremiumPackStateMachineTrigger.OfferShow);
        }

        void IGiftHandler.HandleShown()
        {
            _unlimitedDownloadsGift.Obtain();
        }

        void IGiftHandler.HandleContinue()
        {
            // Only closes the gift popup. No trigger is fired, so the state machine is not told.
            _packSaleUiService.CloseGift();
        }

        /// <summary>
        /// ShowDiscountOffer also calls this to end the flow when the discount offer may not be
        /// shown.
        /// </summary>
        public void HandleClose()
        {
            _stateMachine.Fire(PremiumPackStateMachineTrigger.CloseClicked);
        }
        
        /// <summary>
        /// This is a cast, not a conversion. It throws InvalidCastException if the UI service
        /// passed in does not implement IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;
    }
}
