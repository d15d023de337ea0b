/*
 * Builds a fully wired Super Sale selling wizard on demand. The constructor only stores shared
 * services. CreateInstance asks the offers factory for the current Super Sale offers, builds a
 * view-models factory and UI service around them, and creates a state machine starting in Initial.
 * It then passes these, with the stored services, into a new SuperSalePackSellingWizard. Each call
 * therefore yields a wizard with its own state, UI service and session id, while the license
 * checker, payment systems and analytics are shared by every instance.
 */
using System.Globalization;
using Analytics;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model.SELVIRO;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Toggling.Experiments;

namespace Monetization.Wizards
{
	public class SuperSalePackSellingWizardFactory : ISuperSalePackSellingWizardFactory
	{
		private readonly IPack _superSalePack;
		private readonly INavigator _navigator;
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
		private readonly SuperSaleFormsTextProvider _packFormsTextProvider;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IPackOffersFactory _packOffersFactory;
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly SuperSalePacksSetModel _superSalePackSetModel;
		private readonly CultureInfo _cultureInfo;

		public SuperSalePackSellingWizardFactory(
			IPack superSalePack,
			INavigator navigator,
			IKeyValidationTextProvider keyValidationTextProvider,
			ILicenseChecker goldPackLicenseChecker,
			INotifyDialogShower dialogShower,
			IExecutor asyncExecutor,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			IAvailableExperimentsRegistry availableExperiments,
			SuperSaleFormsTextProvider packFormsTextProvider,
			IReactivateKeyService reactivateKeyService,
			ICompatibilityChecker inAppCompatibilityChecker,
			IPackOffersFactory packOffersFactory,
			IOfferCurrencyProvider offerCurrencyProvider,
			SuperSalePacksSetModel superSalePackSetModel,
			CultureInfo cultureInfo
		)
		{
			_superSalePack = superSalePack;
			_navigator = navigator;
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
			_reactivateKeyService = reactivateKeyService;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_packOffersFactory = packOffersFactory;
			_offerCurrencyProvider = offerCurrencyProvider;
			_superSalePackSetModel = superSalePackSetModel;
			_cultureInfo = cultureInfo;
		}

		/// <summary>
		/// Offers are fetched on every call rather than in the constructor, so each new wizard
		/// shows the offers current at creation time.
		/// </summary>
		public ISuperSalePackSellingWizard CreateInstance()
		{
			var packOffers = _packOffersFactory.GetSuperSalePackOffer();
			// The view-models factory combines texts, offers, experiments, currency, the pack set
			// model and culture; the views are built from these values.
			var viewModelsFactory = new SuperSalePackViewModelsFactory(
				_keyValidationTextProvider,
				_packFormsTextProvider,
				packOffers,
				_availableExperiments,
				_offerCurrencyProvider,
				_superSalePackSetModel,
				_cultureInfo,
				false
			);

			// The navigator and dialog shower reach the wizard only through this UI service, which
			// the wizard drives via its show and close calls.
			var packSaleUiService = new SuperSalePackUiService(viewModelsFactory, _navigator, _dialogShower);
			// The machine starts in Initial, so the first trigger fired by the wizard's Start
			// moves it out of that state. The executor is given only to the state machine.
			var stateMachine = new SuperSalePackStateMachine(_asyncExecutor, SuperSalePackSellingState.Initial);

			// The checker injected as goldPackLicenseChecker becomes the wizard's license checker
			// for key validation. The wizard's constructor subscribes to the state machine, so the
			// wizard is ready for Start as soon as it is returned.
			return new SuperSalePackSellingWizard(
				_superSalePack,
				_goldPackLicenseChecker,
				stateMachine,
				packSaleUiService,
				_keyActivationStatisticsSender,
				_analytics,
				_payPalPaymentSystem,
				_fastSpringPaymentSystem,
				_inAppFastSpringPaymentSystem,
				_availableExperiments,
				_reactivateKeyService,
				_inAppCompatibilityChecker
			);
		}
	}
}
