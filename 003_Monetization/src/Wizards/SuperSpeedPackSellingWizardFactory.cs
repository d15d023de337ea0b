/*
 * Builds a fresh super speed pack selling wizard, together with its offers, text providers, view
 * model factories, UI service and state machine, each time it is asked for one. The constructor
 * only stores the shared services it is given. CreateInstance reads the current currency and
 * discount data, wraps them in the Giraffe discount offer and its text provider, and feeds these
 * with the pack's regular offers into a PackViewModelsFactory. That factory goes into a new
 * PackSaleUiService. The stored services are then passed straight through to a
 * SuperSpeedPackSellingWizard whose state machine starts in SuperSpeedPackSellingState.Initial.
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
    /// Holds no per-wizard state, so one instance can build any number of independent wizards; only
    /// the objects built inside CreateInstance are new on each call.
    /// </summary>
    public class SuperSpeedPackSellingWizardFactory : ISuperSpeedPackSellingWizardFactory
    {
        private readonly IPack _superSpeedPack;
        private readonly INavigator _navigator;
        private readonly IDiscountPriceProvider _discountPriceProvider;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _superSpeedPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Five payment system fields share one interface and differ only by name, so the order of
        /// the matching constructor arguments is the only thing that tells them apart. Keep it in
        /// step with the wizard's constructor.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _superSpeedPackFormTextProvider;
        private readonly IPackFeaturesTextProvider _superSpeedPackFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPackOffersFactory _packOffersFactory;

        /// <summary>
        /// Only stores its arguments and checks none of them. A missing dependency shows up later,
        /// when CreateInstance or the built wizard first uses it.
        /// </summary>
        public SuperSpeedPackSellingWizardFactory(IPack superSpeedPack,
            INavigator navigator,
            IDiscountPriceProvider discountPriceProvider,
            ISubscriptionPricesProvider subscriptionPricesProvider,
            IOfferCurrencyProvider offerCurrencyProvider,
            IKeyValidationTextProvider keyValidationTextProvider,
            ILicenseChecker superSpeedPackLicenseChecker,
            INotifyDialogShower dialogShower,
            IExecutor executor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
            IPaymentSystem inAppFastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
            ICompatibilityChecker inAppCompatibilityChecker,
            IAvailableExperimentsRegistry availableExperiments,
            IPackFormsTextProvider superSpeedPackFormTextProvider,
            IPackFeaturesTextProvider superSpeedPackFeaturesTextProvider,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IPackOffersFactory packOffersFactory
            )
        {
            _superSpeedPack = superSpeedPack;
            _navigator = navigator;
            _discountPriceProvider = discountPriceProvider;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _superSpeedPackLicenseChecker = superSpeedPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment = fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment = inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _availableExperiments = availableExperiments;
            _superSpeedPackFormTextProvider = superSpeedPackFormTextProvider;
            _superSpeedPackFeaturesTextProvider = superSpeedPackFeaturesTextProvider;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _packOffersFactory = packOffersFactory;
        }

        /// <summary>
        /// Each call wires a new object graph, so two wizards never share view models, a UI service
        /// or a state machine. The services held in the fields are handed to every wizard as the
        /// same instances.
        /// </summary>
        public ISuperSpeedPackSellingWizard CreateInstance(SuperSpeedPackPurchaseFormSource purchaseFormSource)
        {
            // The currency is read once and used both for the discount offer and for the sign
            // shown in the Giraffe text, so the two always agree within one wizard.
            var currency = _offerCurrencyProvider.GetCurrency();
            // The discount offer is priced at the provider's discount price, not at a regular
            // subscription price, and is tagged OfferType.Original for the super speed pack
            // product.
            var giraffeSuperSpeedOriginalOffer = new Offer(
                price: _discountPriceProvider.GetDiscountPrice(),
                product: Products.SuperSpeedPackSale,
                pack: PackType.SuperSpeed,
                type: OfferType.Original,
                currency: currency);
            // The regular offers come from the offers factory, which is given the subscription
            // price provider. Only the Giraffe discount offer above is built here.
            var superSpeedOffers = _packOffersFactory.GetSuperSpeedPackOffers(_subscriptionPricesProvider);

            // The Giraffe text is built from a pack-specific resource, the discount and the
            // discount price. Those two values come from separate provider calls from the one used
            // for the offer price.
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForSuperSpeedPack,
                _discountPriceProvider.GetDiscount(),
                _discountPriceProvider.GetDiscountPrice(),
                currency.ToCurrencySign());

            // The discount view model factory gets the discount offer, its text and the
            // experiments registry. The PackViewModelsFactory below then builds the discount form
            // from it.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(giraffeSuperSpeedOriginalOffer, 
                giraffeOfferTextProvider,
                _superSpeedPackFormTextProvider, 
                _availableExperiments);

            // The UI service owns every view model of the selling flow and shows them through the
            // navigator and dialog shower.
            var packUiService = new PackSaleUiService(new PackViewModelsFactory(_keyValidationTextProvider,
                _superSpeedPackFormTextProvider,
                _superSpeedPackFeaturesTextProvider,
                discountOfferViewModelFactory,
                superSpeedOffers,
                _availableExperiments), _navigator, _dialogShower);

            // The argument order has to match the wizard's constructor exactly, because several
            // parameters share the IPaymentSystem type and a swap would still compile. The state
            // machine is created here with the executor and the Initial state, so every wizard
            // starts from the beginning.
            return new SuperSpeedPackSellingWizard(_superSpeedPack,
                _superSpeedPackLicenseChecker,
                new SuperSpeedPackStateMachine(_executor, SuperSpeedPackSellingState.Initial),
                packUiService,
                _keyActivationStatisticsSender,
                _analytics,
                _payPalPaymentSystem,
                _fastSpringPaymentSystem,
                _fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
                _inAppFastSpringPaymentSystem,
                _inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
                _inAppCompatibilityChecker,
                _availableExperiments,
                _reactivateKeyService,
                _giraffeDisplayCondition);
        }
    }
}
