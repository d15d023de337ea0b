/*
 * Assembles a GoldPackSellingWizard for a given purchase source. Dependencies injected once into
 * the factory are shared by every wizard it creates. Each CreateInstance call builds fresh pieces:
 * the offer list, a discount offer priced by the discount price provider, the view-model
 * factories, a PackSaleUiService over the shared navigator and dialog shower, and a
 * GoldPackStateMachine starting in Initial. Nothing per-wizard is kept between calls, so two
 * wizards created here never share UI or flow state.
 */
using Monetization.Payments;
namespace Monetization.Wizards
{
    using Analytics;
    using Common;
    using Common.Features;
    using Common.DravotoDialogs;
    using Common.Models;
    using Common.Services;
    using Common.Tools;
    using Common.Tools.License;
    using Packs;
    using Payments.PriceProvidersInterfaces;
    using Services;
    using Services.TextProviders;
    using Toggling.Experiments;
    using Monetization.Services.ReactivateKey;

    public class GoldPackSellingWizardFactory : IGoldPackSellingWizardFactory
    {
        private readonly IPack _goldPack;
        private readonly INavigator _navigator;
        private readonly IDiscountPriceProvider _discountPriceProvider;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _goldPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IReferralSystemService _referralSystemService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IPackOffersFactory _packOffersFactory;


        public GoldPackSellingWizardFactory(IPack goldPack, INavigator navigator, IDiscountPriceProvider discountPriceProvider, ISubscriptionPricesProvider subscriptionPricesProvider,
            IOfferCurrencyProvider offerCurrencyProvider, IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker goldPackLicenseChecker,
            INotifyDialogShower dialogShower, IExecutor asyncExecutor, IKeyActivationStatisticsSender keyActivationStatisticsSender, IAnalytics analytics, 
            IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem, IAvailableExperimentsRegistry availableExperiments,
            IPackFormsTextProvider packFormsTextProvider, IPackFeaturesTextProvider packFeaturesTextProvider, IReactivateKeyService reactivateKeyService,
            IReferralSystemService referralSystemService, IBusinessFeature giraffeDisplayCondition, ICompatibilityChecker inAppCompatibilityChecker,
            IPackOffersFactory packOffersFactory)
        {
            _goldPack = goldPack;
            _navigator = navigator;
            _discountPriceProvider = discountPriceProvider;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _goldPackLicenseChecker = goldPackLicenseChecker;
            _dialogShower = dialogShower;
            _asyncExecutor = asyncExecutor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _availableExperiments = availableExperiments;
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _packOffersFactory = packOffersFactory;
            _referralSystemService = referralSystemService;
        }
        
        public IGoldPackSellingWizard CreateInstance(GoldPackPurchaseFormSource purchaseFormSource)
        {
            // Currency is read once and reused for the discount offer and for its displayed sign,
            // so both use the same value.
            var currency = _offerCurrencyProvider.GetCurrency();
            
            // Regular offers are requested from the offers factory on every call rather than
            // cached in this factory.
            var packOffers = _packOffersFactory.GetGoldPackOffers(_subscriptionPricesProvider);

            // The discount offer is always Unlimited with pack type Gold. Its price is
            // what the payment systems receive when this offer is accepted.
            var discountOffer = new Offer(_discountPriceProvider.GetDiscountPrice(), Products.GoldPackSale, PackType.Gold,
                OfferType.Unlimited, currency);
            // The text provider gets a resource string, the discount, the discount price and the
            // currency sign to build the discount form's texts. It is separate from the Offer
            // object that the payment systems receive.
            var discountOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForGoldPack, _discountPriceProvider.GetDiscount(),
                _discountPriceProvider.GetDiscountPrice(), currency.ToCurrencySign());
            
            // Wraps the discount offer and its texts so the pack view models can build the
            // discount form. The wizard later reads the price back from that form when logging a
            // discount show.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(discountOffer, discountOfferTextProvider, _packFormsTextProvider, _availableExperiments);
            
            // The view-model factory combines key-validation texts, form and feature texts, the
            // discount factory and the regular offers. The UI service built on it is new for each
            // wizard but uses the shared navigator and dialog shower.
            var packSaleUiService = new PackSaleUiService(new PackViewModelsFactory(_keyValidationTextProvider, _packFormsTextProvider, _packFeaturesTextProvider, discountOfferViewModelFactory, packOffers, _availableExperiments, true),
                _navigator, _dialogShower);

            // A new state machine starting in Initial is created per wizard, and the async
            // executor is passed to it. purchaseFormSource goes only to the wizard, which uses it
            // to choose the show-wizard analytics event and the custom-watermark flag.
            return new GoldPackSellingWizard(_goldPack, _goldPackLicenseChecker, new GoldPackStateMachine(_asyncExecutor, GoldPackSellingState.Initial), packSaleUiService, _keyActivationStatisticsSender,
                _analytics, _payPalPaymentSystem, _fastSpringPaymentSystem, _inAppFastSpringPaymentSystem, _availableExperiments, _reactivateKeyService, _referralSystemService, _giraffeDisplayCondition, _inAppCompatibilityChecker, purchaseFormSource);
        }
    }
}
