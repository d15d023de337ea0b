/*
 * Builds a fully wired MegaPackSellingWizard on each CreateInstance call. The constructor stores
 * long-lived dependencies, which every wizard shares. Each call fetches Mega Pack offers, then
 * creates a new view-model factory, UI service and state machine. It passes these, together with
 * the shared dependencies and the caller's purchase source, to the wizard, so wizards never share
 * UI or state.
 */
using System.Collections.Generic;
using Analytics;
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
    public class MegaPackSellingWizardFactory : IMegaPackSellingWizardFactory
    {
        private readonly IPack _megaPack;
        private readonly INavigator _navigator;
        /// <summary>
        /// Used only inside CreateInstance, where it is handed to the offers factory on every call.
        /// </summary>
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _megaPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IPackOffersFactory _packOffersFactory;

        public MegaPackSellingWizardFactory(IPack megaPack, INavigator navigator, ISubscriptionPricesProvider subscriptionPricesProvider, IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker megaPackLicenseChecker, INotifyDialogShower dialogShower, IExecutor asyncExecutor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender, IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem, ICompatibilityChecker inAppCompatibilityChecker,
            IPackFormsTextProvider packFormsTextProvider,
            IPackFeaturesTextProvider packFeaturesTextProvider,
            IReactivateKeyService reactivateKeyService,
            IPackOffersFactory packOffersFactory,
            IAvailableExperimentsRegistry availableExperiments)
        {
            _megaPack = megaPack;
            _navigator = navigator;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _megaPackLicenseChecker = megaPackLicenseChecker;
            _dialogShower = dialogShower;
            // Given only to each new state machine.
            _asyncExecutor = asyncExecutor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _reactivateKeyService = reactivateKeyService;
            _packOffersFactory = packOffersFactory;
            _availableExperiments = availableExperiments;
        }

        /// <summary>
        /// The purchase source is the only per-call input. It only reaches the wizard, where it
        /// selects which show-wizard analytics event is sent.
        /// </summary>
        public IMegaPackSellingWizard CreateInstance(MegaPackPurchaseFormSource purchaseFormSource)
        {
            // Offers are requested anew for each wizard, not once at factory construction.
            IEnumerable<IOffer> offers = _packOffersFactory.GetMegaPackOffers(_subscriptionPricesProvider);

            // A stub from DiscountOfferViewModelFactory.GetStub() fills the discount view-model
            // slot, and the two trailing flags are passed as false.
            PackViewModelsFactory packViewModelsFactory = new PackViewModelsFactory(
                _keyValidationTextProvider,
                _packFormsTextProvider,
                _packFeaturesTextProvider,
                DiscountOfferViewModelFactory.GetStub(),
                offers,
                _availableExperiments,
                false,
                false);

            // Created locally and given to just one wizard, whose constructor binds itself to it
            // through InitializeViewModels.
            PackSaleUiService packSaleUiService = new PackSaleUiService(packViewModelsFactory, _navigator, _dialogShower);

            // Starts in MegaPackSellingState.Initial. The wizard subscribes to its events in its
            // constructor, and the first trigger is fired later by the wizard's Start.
            MegaPackStateMachine machine = new MegaPackStateMachine(_asyncExecutor, MegaPackSellingState.Initial);
            // Argument order must match the wizard constructor. The three IPaymentSystem arguments
            // share one type, so swapping them still compiles but sends payments through the wrong
            // system.
            return new MegaPackSellingWizard(
                _megaPack, _megaPackLicenseChecker, machine, packSaleUiService, _keyActivationStatisticsSender, _analytics, _payPalPaymentSystem, _fastSpringPaymentSystem,
                _inAppFastSpringPaymentSystem, _inAppCompatibilityChecker, _reactivateKeyService,
                _availableExperiments, purchaseFormSource);
        }
    }
}
