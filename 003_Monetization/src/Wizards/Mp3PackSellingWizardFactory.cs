/*
 * Builds a new Mp3 pack selling wizard on each call, combining shared, injected services with
 * objects created just for that wizard. For each instance it reads the currency, gets the regular
 * offers, and builds the discounted Giraffe offer from the discount price. It then layers the text
 * provider and the view model factories into a new UI service and adds a new state machine
 * starting in Initial. The navigator, dialog shower, executor and text providers are used only
 * here, while the payment, analytics, license and key services are passed through to the wizard
 * unchanged.
 */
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
using Common.Features;

namespace Monetization.Wizards
{
	/// <summary>
	/// Every field holds a dependency shared by all wizards this factory creates, and the factory
	/// keeps no per-wizard state between calls.
	/// </summary>
	public class Mp3PackSellingWizardFactory : IMp3PackSellingWizardFactory
	{
		private readonly IPack _goldPack;
		private readonly INavigator _navigator;
		private readonly IDiscountPriceProvider _discountPriceProvider;
		private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly IKeyValidationTextProvider _keyValidationTextProvider;
		private readonly ILicenseChecker _licenseChecker;
		private readonly INotifyDialogShower _dialogShower;
		private readonly IExecutor _executor;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IPackFormsTextProvider _packFormsTextProvider;
		private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IReferralSystemService _referralSystemService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IPackOffersFactory _packOffersFactory;
		private readonly IAvailableExperimentsRegistry _availableExperiments;

		public Mp3PackSellingWizardFactory(IPack goldPack,
			INavigator navigator,
			IDiscountPriceProvider discountPriceProvider,
			ISubscriptionPricesProvider subscriptionPricesProvider,
			IOfferCurrencyProvider offerCurrencyProvider,
			IKeyValidationTextProvider keyValidationTextProvider,
			ILicenseChecker licenseChecker,
			INotifyDialogShower dialogShower,
			IExecutor executor,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IPackFormsTextProvider packFormsTextProvider, 
			IPackFeaturesTextProvider packFeaturesTextProvider,
			IReactivateKeyService reactivateKeyService,
			IReferralSystemService referralSystemService,
			IBusinessFeature giraffeDisplayCondition,
			IPackOffersFactory packOffersFactory,
			IAvailableExperimentsRegistry availableExperiments)
		{
			_goldPack = goldPack;
			_navigator = navigator;
			_discountPriceProvider = discountPriceProvider;
			_subscriptionPricesProvider = subscriptionPricesProvider;
			_offerCurrencyProvider = offerCurrencyProvider;
			_keyValidationTextProvider = keyValidationTextProvider;
			_licenseChecker = licenseChecker;
			_dialogShower = dialogShower;
			_executor = executor;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_packFormsTextProvider = packFormsTextProvider;
			_packFeaturesTextProvider = packFeaturesTextProvider;
			_reactivateKeyService = reactivateKeyService;
			_referralSystemService = referralSystemService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_packOffersFactory = packOffersFactory;
			_availableExperiments = availableExperiments;
		}

		public IMp3PackSellingWizard CreateInstance()
		{
			// The currency is read once and used both for the discount offer and for the currency
			// sign in its text.
			var currency = _offerCurrencyProvider.GetCurrency();
			var offers = _packOffersFactory.GetMp3PackOffers(_subscriptionPricesProvider);
			// The discount offer is always an Unlimited Mp3 offer priced from the discount
			// provider. That provider is queried again for the text, so both calls are expected to
			// return the same price.
			var giraffeOffer = new Offer(_discountPriceProvider.GetDiscountPrice(),
				Products.Mp3PackSale, PackType.Mp3, OfferType.Unlimited, currency, null);
			var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForMp3Pack,
				_discountPriceProvider.GetDiscount(), _discountPriceProvider.GetDiscountPrice(), currency.ToCurrencySign());

			// The discount view model factory gets the Giraffe offer and its texts, and it is
			// nested inside the pack view model factory below.
			var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(giraffeOffer,
				giraffeOfferTextProvider, _packFormsTextProvider, _availableExperiments);

			// The regular offers and the discount view model factory are combined here with the
			// shared text providers and the experiment registry.
			var packViewModelsFactory = new PackViewModelsFactory(
				_keyValidationTextProvider,
				_packFormsTextProvider,
				_packFeaturesTextProvider,
				discountOfferViewModelFactory, offers, _availableExperiments, true, false);

			// Each wizard gets its own UI service, so its view models are not shared with other
			// wizard instances.
			var packSaleUiService = new PackSaleUiService(packViewModelsFactory, _navigator, _dialogShower);

			// A new state machine starting in Initial is created for every wizard, so each one
			// begins from the start, and its Start call decides the first form.
			return new Mp3PackSellingWizard(
				_goldPack,
				_licenseChecker,
				new Mp3PackStateMachine(_executor, Mp3PackSellingState.Initial),
				packSaleUiService,
				_keyActivationStatisticsSender,
				_analytics,
				_payPalPaymentSystem,
				_fastSpringPaymentSystem,
				_inAppFastSpringPaymentSystem,
				_inAppCompatibilityChecker,
				_reactivateKeyService,
				_referralSystemService,
				_giraffeDisplayCondition, 
				_availableExperiments);
		}
	}
}
