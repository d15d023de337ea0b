/*
 * Builds a Premium pack selling wizard from services passed to the constructor. Each
 * CreateInstance call reads the current currency and prices and builds three Premium offers: one
 * year, unlimited, and a discounted unlimited sale. It wires them into view-model factories, a UI
 * service and a fresh state machine in the Initial state, then hands everything to a new wizard.
 * Only the one-year and unlimited offers go into the main offer list; the discount offer reaches
 * the UI through the discount view-model factory, together with a giraffe offer text provider.
 * Nothing is cached between calls.
 */
using Analytics;
using Common.DravotoDialogs;
using Common.Features;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Toggling.Experiments;

namespace Monetization.Wizards.Downloader
{
    /// <summary>
    /// Assembles the premium pack selling wizard for the Premium pack type from injected
    /// services.
    /// </summary>
    public class PremiumPackSellingWizardFactory : IPremiumPackSellingWizardFactory
    {
        /// <summary>
        /// Stored as received and shared by every wizard this factory creates; none are checked for
        /// null here.
        /// </summary>
        private readonly IPack _premiumPack;
        private readonly INavigator _navigator;
        private readonly IPackTwoPricesProviderWithDiscount _premiumPackPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _premiumPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        /// <summary>
        /// The two payment systems have the same type and are told apart only by their position in
        /// the constructor. They are passed to the wizard in that same order.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _premiumPackFormTextProvider;
        private readonly IPackFeaturesTextProvider _premiumPackFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// Received as giraffeDisplayCondition and passed to the wizard unchanged.
        /// </summary>
        private readonly IBusinessFeature _giraffeForPremiumPackDisplayCondition;
        private readonly IGift _unlimitedDownloadsGift;
        private readonly IAnalytics _analytics;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;

        public PremiumPackSellingWizardFactory(IPack premiumPack, INavigator navigator, 
            IPackTwoPricesProviderWithDiscount premiumPackPricesProvider, 
            IOfferCurrencyProvider offerCurrencyProvider, 
            IKeyValidationTextProvider keyValidationTextProvider, 
            ILicenseChecker premiumPackLicenseChecker, 
            INotifyDialogShower dialogShower, 
            IExecutor executor, 
            IKeyActivationStatisticsSender keyActivationStatisticsSender, 
            IPaymentSystem payPalPaymentSystem, 
            IPaymentSystem fastSpringPaymentSystem, 
            IAvailableExperimentsRegistry availableExperiments, 
            IPackFormsTextProvider premiumPackFormTextProvider, 
            IPackFeaturesTextProvider premiumPackFeaturesTextProvider, 
            IReactivateKeyService reactivateKeyService, 
            IBusinessFeature giraffeDisplayCondition, 
            IGift unlimitedDownloadsGift, 
            IAnalytics analytics, 
            IPaymentParametersBuilder paymentParametersBuilder)
        {
            _premiumPack = premiumPack;
            _navigator = navigator;
            _premiumPackPricesProvider = premiumPackPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _premiumPackLicenseChecker = premiumPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _availableExperiments = availableExperiments;
            _premiumPackFormTextProvider = premiumPackFormTextProvider;
            _premiumPackFeaturesTextProvider = premiumPackFeaturesTextProvider;
            _reactivateKeyService = reactivateKeyService;
            _giraffeForPremiumPackDisplayCondition = giraffeDisplayCondition;
            _unlimitedDownloadsGift = unlimitedDownloadsGift;
            _analytics = analytics;
            _paymentParametersBuilder = paymentParametersBuilder;
        }


        public IPremiumPackSellingWizard CreateInstance()
        {
            // Read once per call, so all three offers and the currency sign shown in the giraffe
            // text use the same currency.
            Currency currency = _offerCurrencyProvider.GetCurrency();
            var oneYearOffer = new Offer(_premiumPackPricesProvider.GetOneYearPrice(), Products.PremiumOneYear, PackType.Premium, OfferType.OneYear, currency, null);
            var infinityOffer = new Offer(_premiumPackPricesProvider.GetUnlimitedPrice(), Products.PremiumUnlimited, PackType.Premium, OfferType.Unlimited, currency, null);
            // The sale is an Unlimited offer under the PremiumSale product, priced at the discount
            // price instead of the full unlimited price.
            var discountOffer = new Offer(_premiumPackPricesProvider.GetDiscountPrice(), Products.PremiumSale, PackType.Premium, OfferType.Unlimited, currency, null);

            // The discount offer is left out here; it is shown only through
            // discountOfferViewModelFactory.
            var offers = new Offer[] { oneYearOffer, infinityOffer };
            // The giraffe text is built from the discount, the discount price and the sign of the
            // currency read above, each taken from the prices provider at the time of this call.
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForGoldPack, 
                _premiumPackPricesProvider.GetDiscount(), 
                _premiumPackPricesProvider.GetDiscountPrice(), 
                CurrencyExtensions.ToCurrencySign(currency));

            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(discountOffer, giraffeOfferTextProvider, _premiumPackFormTextProvider, _availableExperiments);

            // The two trailing false arguments are fixed for the Premium wizard. The same offers
            // array and experiments registry given here are shared with the discount factory and
            // the wizard.
            var viewModelsFactory = new PackViewModelsFactory(_keyValidationTextProvider, _premiumPackFormTextProvider, _premiumPackFeaturesTextProvider, discountOfferViewModelFactory, offers, _availableExperiments, false, false);
            // Joins the view-model factory with the navigator and dialog shower that the wizard
            // uses to show its screens.
            var packSaleUiService = new PackSaleUiService(viewModelsFactory, _navigator, _dialogShower);

            // A new state machine for each wizard, so wizards created by separate calls never
            // share selling state; only the executor is shared.
            var stateMachine = new PremiumPackStateMachine(_executor, PremiumPackSellingState.Initial);

            // The pack type given here must match the Premium type used in the offers above.
            return new PremiumPackSellingWizard(_premiumPack, _premiumPackLicenseChecker, stateMachine, 
                 packSaleUiService, _keyActivationStatisticsSender, _payPalPaymentSystem, _fastSpringPaymentSystem,
                 _reactivateKeyService, _giraffeForPremiumPackDisplayCondition, _unlimitedDownloadsGift,
                 _analytics, _paymentParametersBuilder, _availableExperiments, PackType.Premium);
        }


       
    }
}
