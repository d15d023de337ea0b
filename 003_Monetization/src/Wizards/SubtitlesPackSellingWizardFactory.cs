/*
 * Builds a new subtitles pack selling wizard for each purchase request. The factory holds the
 * shared services, and CreateInstance assembles objects for each call: the regular offers from the
 * pack offers factory, a discount offer priced by the discount price provider, the text and
 * view-model factories, a new PackSaleUiService and a new state machine starting in Initial.
 * Because the UI service and the state machine are new on each call, wizards from one factory
 * share no dialogs or state. The payment systems, analytics and the pack itself are shared between
 * them.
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
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.TextProviders;
using Monetization.Services.ReactivateKey;
using Toggling;
using Toggling.Experiments;
using Common.Features;

namespace Monetization.Wizards
{
	/// <summary>
	/// Takes only its services through the constructor; the purchase form source is the one value
	/// that varies per wizard.
	/// </summary>
	public class SubtitlesPackSellingWizardFactory : ISubtitlesPackSellingWizardFactory
	{
		#region Fields

		private readonly IPack _subtitlesPack;
		private readonly INavigator _navigator;
		private readonly IDiscountPriceProvider _discountPriceProvider;
		private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly IKeyValidationTextProvider _keyValidationTextProvider;
		private readonly ILicenseChecker _subtitlesPackLicenseChecker;
		private readonly INotifyDialogShower _dialogShower;
		private readonly IExecutor _executor;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IAvailableExperimentsRegistry _availableExperiments;
		private readonly IPackFormsTextProvider _subtitlesPackFormTextProvider;
		private readonly IPackFeaturesTextProvider _subtitlesPackFeaturesTextProvider;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IPackOffersFactory _packOffersFactory;

		#endregion


		#region Constructors

		public SubtitlesPackSellingWizardFactory(
			IPack subtitlesPack,
			INavigator navigator,
			IDiscountPriceProvider discountPriceProvider,
			ISubscriptionPricesProvider subscriptionPricesProvider,
			IOfferCurrencyProvider offerCurrencyProvider,
			IKeyValidationTextProvider keyValidationTextProvider,
			ILicenseChecker subtitlesPackLicenseChecker,
			INotifyDialogShower dialogShower,
			IExecutor executor,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IAvailableExperimentsRegistry availableExperiments,
			IPackFormsTextProvider subtitlesPackFormTextProvider,
			IPackFeaturesTextProvider subtitlesPackFeaturesTextProvider,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition,
			IPackOffersFactory packOffersFactory)
		{
			_subtitlesPack = subtitlesPack;
			_navigator = navigator;
			_discountPriceProvider = discountPriceProvider;
			_subscriptionPricesProvider = subscriptionPricesProvider;
			_offerCurrencyProvider = offerCurrencyProvider;
			_keyValidationTextProvider = keyValidationTextProvider;
			_subtitlesPackLicenseChecker = subtitlesPackLicenseChecker;
			_dialogShower = dialogShower;
			_executor = executor;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_availableExperiments = availableExperiments;
			_subtitlesPackFormTextProvider = subtitlesPackFormTextProvider;
			_subtitlesPackFeaturesTextProvider = subtitlesPackFeaturesTextProvider;
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_packOffersFactory = packOffersFactory;
		}

		#endregion


		#region ISubtitlesPackSellingWizardFactory implementation

		public ISubtitlesPackSellingWizard CreateInstance(SubtitlesPackPurchaseFormSource purchaseFormSource)
		{
			// Currency is read once and used for both the discount offer and the symbol in its
			// text, so within one wizard the two show the same currency.
			var currency = _offerCurrencyProvider.GetCurrency();

			// The regular offers are priced by the subscription prices provider, separately from
			// the discount offer.
			var offers = _packOffersFactory.GetSubtitlesPackOffers(_subscriptionPricesProvider);

			// The discount offer uses OfferType.Unlimited, so the analytics label its clicks as
			// Unlimited.
			var discountOffer = new Offer(
				price: _discountPriceProvider.GetDiscountPrice(),
				product: Products.SubtitlesPackSale,
				pack: PackType.Subtitles,
				type: Monetization.Payments.OfferType.Unlimited,
				currency: currency);

			// Caption, discount and price come from resource strings and the discount price
			// provider; the price is read from the provider again here rather than taken from
			// discountOffer.
			var discountOfferTextProvider = new GiraffeOfferTextProvider(
				caption: Monetization.Resources.Monetization.CarambaForSubtitlesPack,
				discount: _discountPriceProvider.GetDiscount(),
				price: _discountPriceProvider.GetDiscountPrice(),
				currencySymbol: currency.ToCurrencySign());

			var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(
				offer: discountOffer,
				discountOfferTextProvider: discountOfferTextProvider,
				packFormsTextProvider: _subtitlesPackFormTextProvider,
				availableExperiments: _availableExperiments);

			// The regular offers and the discount view-model factory are brought together here, so
			// the offer and discount dialogs come from one factory.
			var packViewModelFactory = new PackViewModelsFactory(
				_keyValidationTextProvider,
				_subtitlesPackFormTextProvider,
				_subtitlesPackFeaturesTextProvider,
				discountOfferViewModelFactory,
				offers,
				_availableExperiments,
				false,
				false);

			// A new UI service per wizard, so its view models and dialogs belong to that wizard
			// alone; the wizard's constructor initialises them.
			var packSaleUiService = new PackSaleUiService(packViewModelFactory, _navigator, _dialogShower);

			// Each wizard gets its own state machine starting in Initial, and the wizard's Start
			// call moves it to its first step.
			var stateMachine = new SubtitlesPackStateMachine(_executor, SubtitlesPackSellingState.Initial);
			// purchaseFormSource is the one value passed through from the caller, and the wizard
			// uses it to choose its show-wizard analytics event.
			return new SubtitlesPackSellingWizard(
				subtitlesPack: _subtitlesPack,
				licenseChecker: _subtitlesPackLicenseChecker,
				stateMachine: stateMachine,
				packSaleUiService: packSaleUiService,
				keyActivationStatisticsSender: _keyActivationStatisticsSender,
				analytics: _analytics,
				payPalPaymentSystem: _payPalPaymentSystem,
				fastSpringPaymentSystem: _fastSpringPaymentSystem,
				inAppFastSpringPaymentSystem: _inAppFastSpringPaymentSystem,
				inAppCompatibilityChecker: _inAppCompatibilityChecker,
				availableExperiments: _availableExperiments,
				reactivateKeyService: _reactivateKeyService,
				giraffeDisplayCondition: _giraffeDisplayCondition,
				purchaseFormSource: purchaseFormSource);
		}

		#endregion
	}
}
