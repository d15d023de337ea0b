/*
 * Builds a new web pack selling wizard on each request, wiring the regular offers, the Giraffe
 * discount offer, their text providers, the view model factories, the UI service and a state
 * machine. The constructor only stores shared services. CreateInstance reads the currency and the
 * discount figures, turns them into the discount offer and its text, and hands these with the
 * regular web pack offers to a PackViewModelsFactory inside a new PackSaleUiService. It then
 * returns a WebPackSellingWizard holding that UI service, a state machine starting at
 * WebPackSellingState.Initial, and the stored services.
 */
using Analytics;
using Common.Features;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Toggling.Experiments;

namespace Monetization.Wizards
{
    /// <summary>
    /// Keeps no per-wizard state, so separate CreateInstance calls produce wizards that share only
    /// the services stored in the fields.
    /// </summary>
    public class WebPackSellingWizardFactory : IWebPackSellingWizardFactory
    {
        private readonly INavigator _navigator;
        private readonly IDiscountPriceProvider _discountPriceProvider;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IAvailableExperimentsRegistry _availableExperiments;

        private readonly IPack _webPack;
        private readonly ILicenseChecker _webPackLicenseChecker;

        /// <summary>
        /// Stores every argument as given, without checks. A null shows up only when CreateInstance
        /// or the wizard uses it.
        /// </summary>
        public WebPackSellingWizardFactory(
            IPack webPack,
            INavigator navigator,
            IDiscountPriceProvider discountPriceProvider,
            ISubscriptionPricesProvider subscriptionPricesProvider,
            IOfferCurrencyProvider offerCurrencyProvider,
            IKeyValidationTextProvider keyValidationTextProvider,
            ILicenseChecker webPackLicenseChecker,
            INotifyDialogShower dialogShower,
            IExecutor asyncExecutor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IPackFormsTextProvider packFormsTextProvider,
            IPackFeaturesTextProvider packFeaturesTextProvider,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IPackOffersFactory packOffersFactory,
            IPaymentSystem inAppFastSpringPaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IAvailableExperimentsRegistry availableExperiments)
        {
            _webPack = webPack;
            _navigator = navigator;
            _discountPriceProvider = discountPriceProvider;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _webPackLicenseChecker = webPackLicenseChecker;
            _dialogShower = dialogShower;
            _asyncExecutor = asyncExecutor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _packOffersFactory = packOffersFactory;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _availableExperiments = availableExperiments;
        }

        /// <summary>
        /// Every call builds fresh view models, a fresh UI service and a fresh state machine, and
        /// each new wizard gets its own session id.
        /// </summary>
        public IWebPackSellingWizard CreateInstance()
        {
            // The currency is fetched once, so the discount offer and the currency sign in its
            // text always match.
            var currency = _offerCurrencyProvider.GetCurrency();
            // The regular web pack offers are built by the offers factory from the subscription
            // prices. Only the Giraffe discount offer is built by hand here.
            var webPackOffers = _packOffersFactory.GetWebPackOffers(_subscriptionPricesProvider);
            // The discount offer costs the provider's discount price and is tagged as the Original
            // offer type for the web pack product.
            var giraffeWebPackOriginalOffer = new Offer(
                price: _discountPriceProvider.GetDiscountPrice(),
                product: Products.WebPackSale,
                pack: PackType.Web,
                type: OfferType.Original,
                currency: currency);
            // The Giraffe text combines a web-pack-specific resource with the discount, the
            // discount price and the currency sign.
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForWebPack,
                _discountPriceProvider.GetDiscount(),
                _discountPriceProvider.GetDiscountPrice(),
                currency.ToCurrencySign());
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(giraffeWebPackOriginalOffer, 
                giraffeOfferTextProvider, 
                _packFormsTextProvider,
                _availableExperiments);

            // The UI service owns all the form view models and displays them through the navigator
            // and the dialog shower.
            var packUiService = new PackSaleUiService(new PackViewModelsFactory(_keyValidationTextProvider,
                _packFormsTextProvider,
                _packFeaturesTextProvider,
                discountOfferViewModelFactory,
                webPackOffers,
                _availableExperiments), _navigator, _dialogShower);

            // The argument order must follow WebPackSellingWizard's constructor, where three
            // IPaymentSystem parameters share a type: PayPal, then regular FastSpring, then later
            // in-app FastSpring. A swap would compile but route payments to the wrong system.
            return new WebPackSellingWizard(_webPack, _webPackLicenseChecker, new WebPackStateMachine(_asyncExecutor, WebPackSellingState.Initial),
                packUiService, _keyActivationStatisticsSender, _analytics, _payPalPaymentSystem, _fastSpringPaymentSystem,
                _reactivateKeyService,
                _giraffeDisplayCondition,
                _inAppFastSpringPaymentSystem,
                _inAppCompatibilityChecker,
                _availableExperiments);
        }
    }
}
