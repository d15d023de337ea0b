/*
 * Creates PackThroughKingLevelSellingWizard instances that each sell one product through a single
 * Unlimited offer of PackType.KingLevel. The shorter constructor chains to the full one, filling
 * the in-app FastSpring payment system with null and the compatibility checker with a new
 * AlwaysNotCompatibleCompatibilityChecker. Dependencies are stored once and shared by every
 * wizard. Each CreateInstance call reads the current currency and unlimited price, builds the
 * offer, and creates a new view-model factory, UI service and state machine for that wizard.
 */
using System.Collections.Generic;
using Analytics;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.KingLevel;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.KingLevel;
using Toggling.Experiments;

namespace Monetization.Wizards
{
    public class PackThroughKingLevelSellingWizardFactory : IPackThroughKingLevelSellingWizardFactory
    {
        private readonly IPack _pack;
        /// <summary>
        /// The product placed on every offer this factory builds.
        /// </summary>
        private readonly Products _product;
        private readonly IAnalytics _analytics;
        private readonly INavigator _navigator;
        private readonly IUnlimitedPriceProvider _unlimitedPriceProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKingLevelFormTextProvider _kingLevelFormTextProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _premiumPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IKingLevelEventsFactory _kingLevelEventsFactory;
        private readonly IAvailableExperimentsRegistry _availableExperiments;

        /// <summary>
        /// For callers without an in-app FastSpring payment system. The chained call passes null
        /// for that system and a fresh AlwaysNotCompatibleCompatibilityChecker in the checker slot,
        /// with all other arguments passed through in order.
        /// </summary>
        public PackThroughKingLevelSellingWizardFactory(
            IPack pack, Products product, IAnalytics analytics, INavigator navigator,
            IUnlimitedPriceProvider unlimitedPriceProvider, IOfferCurrencyProvider offerCurrencyProvider, IKingLevelFormTextProvider kingLevelFormTextProvider, IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker premiumPackLicenseChecker, INotifyDialogShower dialogShower, IExecutor executor, IKeyActivationStatisticsSender keyActivationStatisticsSender, IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, 
            IReactivateKeyService reactivateKeyService,
            IKingLevelEventsFactory kingLevelEventsFactory,
            IAvailableExperimentsRegistry availableExperiments)
            : this(
                pack, product, analytics, navigator, unlimitedPriceProvider, offerCurrencyProvider, kingLevelFormTextProvider, keyValidationTextProvider, premiumPackLicenseChecker, dialogShower, executor,
                keyActivationStatisticsSender, payPalPaymentSystem, fastSpringPaymentSystem, null, new AlwaysNotCompatibleCompatibilityChecker(),
                reactivateKeyService,
                kingLevelEventsFactory,
                availableExperiments)
        {
        }

        /// <summary>
        /// Stores every argument as given, without checks, so a null passed here reaches each
        /// wizard created later.
        /// </summary>
        public PackThroughKingLevelSellingWizardFactory(
            IPack pack, Products product, IAnalytics analytics, INavigator navigator,
            IUnlimitedPriceProvider unlimitedPriceProvider, IOfferCurrencyProvider offerCurrencyProvider, IKingLevelFormTextProvider kingLevelFormTextProvider, IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker premiumPackLicenseChecker, INotifyDialogShower dialogShower, IExecutor executor, IKeyActivationStatisticsSender keyActivationStatisticsSender, IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem, ICompatibilityChecker inAppCompatibilityChecker, 
            IReactivateKeyService reactivateKeyService,
            IKingLevelEventsFactory kingLevelEventsFactory,
            IAvailableExperimentsRegistry availableExperiments)
        {
            _pack = pack;
            _product = product;
            _analytics = analytics;
            _navigator = navigator;
            _unlimitedPriceProvider = unlimitedPriceProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _kingLevelFormTextProvider = kingLevelFormTextProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _premiumPackLicenseChecker = premiumPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _reactivateKeyService = reactivateKeyService;
            _kingLevelEventsFactory = kingLevelEventsFactory;
            _availableExperiments = availableExperiments;
        }

        /// <summary>
        /// Both the currency and the unlimited price provider are queried on every call, so each
        /// wizard is priced from their values at creation time.
        /// </summary>
        public IPackThroughKingLevelSellingWizard CreateInstance()
        {
            Currency currency = _offerCurrencyProvider.GetCurrency();
            // The offer is always Unlimited and PackType.KingLevel, priced from the unlimited price
            // provider in the offer currency. The final argument is left null.
            Offer offer = new Offer(
                _unlimitedPriceProvider.GetUnlimitedPrice(),
                _product,
                PackType.KingLevel,
                OfferType.Unlimited,
                currency,
                null);

            // The view-model factory takes a list of offers. Here that list always holds just the
            // one offer built above.
            List<IOffer> offers = new List<IOffer>
            {
                offer
            };

            // The offers list and the experiments registry reach the view models, and the trailing
            // flag is passed as false.
            KingLevelSaleViewModelsFactory factory = new KingLevelSaleViewModelsFactory(
                _keyValidationTextProvider,
                _kingLevelFormTextProvider,
                offers,
                _availableExperiments,
                false);

            // A new UI service and state machine per wizard, both sharing the factory's executor,
            // navigator and dialog shower. Unlike the Mega Pack factory, no initial state is
            // passed to the machine.
            KingLevelSaleUiService kingLevelSaleUiService = new KingLevelSaleUiService(factory, _navigator, _dialogShower);
            KingLevelSaleStateMachine machine = new KingLevelSaleStateMachine(_executor);
            // The in-app payment system and checker are passed exactly as stored. When the shorter
            // constructor was used, these are null and the AlwaysNotCompatibleCompatibilityChecker
            // instance.
            return new PackThroughKingLevelSellingWizard(
                _pack, _analytics, _premiumPackLicenseChecker, machine, kingLevelSaleUiService,
                _keyActivationStatisticsSender, _payPalPaymentSystem, _fastSpringPaymentSystem,
                _inAppFastSpringPaymentSystem, _inAppCompatibilityChecker,
                _reactivateKeyService,
                _kingLevelEventsFactory,
                _availableExperiments);
        }
    }
}
