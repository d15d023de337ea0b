/*
 * Holds the shared services and builds a new remove-branding wizard for each request. Each
 * CreateInstance call reads the current currency, prices and experiment variants and builds the
 * offers and view model factories from them. Each call also gets its own UI service and its own
 * state machine starting at Initial, so wizards do not share view or state. The analytics, payment
 * systems, license checker and other services passed in through the constructor are shared by
 * every wizard it creates.
 */
using Analytics;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Common.Features;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Toggling.Experiments;
using Toggling.Experiments.SelviroNewDesignPurchaseWindowRbExperiment;
using Toggling.Experiments.SelviroNewDesignRbExperiment;
using Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Monetization.Wizards
{
	public class RemoveBrandingPackSellingWizardFactory : IRemoveBrandingPackSellingWizardFactory
	{
		private readonly IPack _removeBrandingPack;
		private readonly INavigator _navigator;
		private readonly IDiscountPriceProvider _discountPriceProvider;
		private readonly ISubscriptionPricesProvider _subscriptioPricesProvider;
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly IKeyValidationTextProvider _keyValidationTextProvider;
		private readonly ILicenseChecker _removeBrandingPackLicenseChecker;
		private readonly INotifyDialogShower _packActivationNotifyDialogShower;
		private readonly IExecutor _executor;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IPackFormsTextProvider _removeBrandingPackFormTextProvider;
		private readonly IPackFeaturesTextProvider _removeBrandingPackFeaturesTextProvider;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IPackOffersFactory _packOffersFactory;
		private readonly IAvailableExperimentsRegistry _availableExperiments;
		private readonly IPaymentParametersBuilder _paymentParametersBuilder;

		public RemoveBrandingPackSellingWizardFactory(
			IPack removeBrandingPack,
			INavigator navigator,
			IDiscountPriceProvider discountPriceProvider,
			ISubscriptionPricesProvider subscriptioPricesProvider,
			IOfferCurrencyProvider offerCurrencyProvider,
			IKeyValidationTextProvider keyValidationTextProvider,
			ILicenseChecker removeBrandingPackLicenseChecker,
			INotifyDialogShower packActivationNotifyDialogShower,
			IExecutor executor,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IPackFormsTextProvider removeBrandingPackFormTextProvider,
			IPackFeaturesTextProvider removeBrandingPackFeaturesTextProvider,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition,
			IPackOffersFactory packOffersFactory,
			IAvailableExperimentsRegistry availableExperiments,
			IPaymentParametersBuilder paymentParametersBuilder)
		{
			_removeBrandingPack = removeBrandingPack;
			_navigator = navigator;
			_discountPriceProvider = discountPriceProvider;
			_subscriptioPricesProvider = subscriptioPricesProvider;
			_offerCurrencyProvider = offerCurrencyProvider;
			_keyValidationTextProvider = keyValidationTextProvider;
			_removeBrandingPackLicenseChecker = removeBrandingPackLicenseChecker;
			_packActivationNotifyDialogShower = packActivationNotifyDialogShower;
			_executor = executor;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_removeBrandingPackFormTextProvider = removeBrandingPackFormTextProvider;
			_removeBrandingPackFeaturesTextProvider = removeBrandingPackFeaturesTextProvider;
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_packOffersFactory = packOffersFactory;
			_availableExperiments = availableExperiments;
			_paymentParametersBuilder = paymentParametersBuilder;
		}

		/// <summary>
		/// Only the purchase form source varies per call; everything else comes from fields or is
		/// computed fresh here, so price or experiment changes show up in the next wizard created.
		/// </summary>
		public IRemoveBrandingPackSellingWizard CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource)
		{
			var priceCurrency = _offerCurrencyProvider.GetCurrency();
			// Regular offers are priced by the subscription price provider; the discount offer
			// below uses the discount provider instead.
			var removeBrandingPackOffers = _packOffersFactory.GetRemoveBrandingPackOffers(_subscriptioPricesProvider);
			// The discount offer is always an unlimited offer at the discounted price, in the same
			// currency as the regular offers.
			var discountPackOffer = new Offer(_discountPriceProvider.GetDiscountPrice(), Products.RemoveBrandingPackSale, PackType.RemoveBranding, OfferType.Unlimited, priceCurrency, null);
			// The discount text gets both the discount amount and the discounted price, with the
			// currency shown as its sign rather than its code.
			var offerTextProvider = new GiraffeOfferTextProvider(
				Resources.Monetization.CarambaForRemoveBrandingPack,
				_discountPriceProvider.GetDiscount(),
				_discountPriceProvider.GetDiscountPrice(),
				priceCurrency.ToCurrencySign());
			var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(
				discountPackOffer,
				offerTextProvider,
				_removeBrandingPackFormTextProvider,
				_availableExperiments);
			// This checks the purchase-window variant of the new-design experiment, not the one
			// the wizard logs when the offer is shown; the result only selects the remove-branding
			// form design.
			var isSelviroNewDesignRbExperimentEnabled = _availableExperiments.Get<SelviroNewDesignPurchaseWindowRbExperiment, SelviroNewDesignPurchaseWindowRbExperimentVariants>().Variant == SelviroNewDesignPurchaseWindowRbExperimentVariants.Enabled;
			// The generic new-form design is fixed off here, and only the remove-branding design
			// follows the experiment.
			var packSaleUiService = new PackSaleUiService(new PackViewModelsNewDesignRemoveBrandingFactory(
				_keyValidationTextProvider,
				_removeBrandingPackFormTextProvider,
				_removeBrandingPackFeaturesTextProvider,
				discountOfferViewModelFactory,
				removeBrandingPackOffers,
				_availableExperiments,
				newFormDesign:false,
				newFormDesignRb: isSelviroNewDesignRbExperimentEnabled),
				_navigator,
				_packActivationNotifyDialogShower);
			
			// The state machine is created here, so the wizard's constructor subscribes to a
			// machine nobody else holds; Start must still be called to leave Initial.
			return new RemoveBrandingPackSellingWizard(
				_removeBrandingPack,
				_removeBrandingPackLicenseChecker,
				new RemoveBrandingPackStateMachine(_executor, RemoveBrandingPackSellingState.Initial),
				packSaleUiService,
				_keyActivationStatisticsSender,
				_analytics,
				_payPalPaymentSystem,
				_fastSpringPaymentSystem,
				_inAppFastSpringPaymentSystem,
				_inAppCompatibilityChecker,
				_reactivateKeyService,
				_giraffeDisplayCondition,
				_availableExperiments,
				_paymentParametersBuilder,
				purchaseFormSource);
		}
	}
}
