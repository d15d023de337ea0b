/*
 * Each call to CreateInstance builds a new selling wizard for the conversion premium pack. The
 * constructor only stores the injected services. CreateInstance reads the currency and the prices,
 * wraps them in offers tagged PackType.ConversionPremium, and passes those offers to the
 * view-model and UI layers. It then hands everything to a new PremiumPackSellingWizard along with
 * a new state machine. The stored services are shared by every wizard this factory creates. The
 * offers, the view-model factories, the UI service and the state machine are new for each wizard.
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
using Monetization.Services.TextProviders;
using Toggling.Experiments;
using Monetization.Services.ReactivateKey;
using Monetization.ViewModels;

namespace Monetization.Wizards.Downloader
{
    /// <summary>
    /// The only differences from the remove-branding factory are the three product identifiers and
    /// the pack type passed in. The offer, UI and state-machine wiring is line for line the same,
    /// so a change to that wiring usually belongs in both.
    /// </summary>
    public class ConversionPremiumPackSellingWizardFactory : IConversionPremiumPackSellingWizardFactory
    {
        /// <summary>
        /// Every wizard gets this same pack. In Start the wizard reads IsInstalled and GetLicense
        /// from it, and it calls Activate on it when a key is accepted or reactivated.
        /// </summary>
        private readonly IPack _premiumPack;
        private readonly INavigator _navigator;
        /// <summary>
        /// Supplies all four numbers that CreateInstance uses: the one-year, unlimited and discount
        /// prices, and the discount itself. They are read again on every CreateInstance call, so
        /// each wizard gets the values current at the moment it is created.
        /// </summary>
        private readonly IPackTwoPricesProviderWithDiscount _premiumPackPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _premiumPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        /// <summary>
        /// Both payment fields have the same interface type. The wizard sends PayPal clicks to the
        /// first and FastSpring clicks to the second, so swapping the two constructor arguments
        /// would swap the providers without any compile error.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _premiumPackFormTextProvider;
        private readonly IPackFeaturesTextProvider _premiumPackFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// The wizard uses this as its discount-offer condition. When IsApplicable is false, the
        /// wizard fires a close instead of showing the discount offer.
        /// </summary>
        private readonly IBusinessFeature _giraffeForPremiumPackDisplayCondition;
        private readonly IGift _unlimitedDownloadsGift;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Every wizard gets the same builder instance. A wizard adds the sales-pipeline parameter
        /// to it once its barrier is shown, and removes that parameter when its state machine
        /// completes.
        /// </summary>
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;

        public ConversionPremiumPackSellingWizardFactory(
            IPack premiumPack,
            INavigator navigator,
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
            _premiumPackFormTextProvider = premiumPackFormTextProvider;
            _premiumPackFeaturesTextProvider = premiumPackFeaturesTextProvider;
            _premiumPackLicenseChecker = premiumPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _keyValidationTextProvider = keyValidationTextProvider;
            _availableExperiments = availableExperiments;
            _reactivateKeyService = reactivateKeyService;
            _giraffeForPremiumPackDisplayCondition = giraffeDisplayCondition;
            _unlimitedDownloadsGift = unlimitedDownloadsGift;
            _analytics = analytics;
            _paymentParametersBuilder = paymentParametersBuilder;
        }

        public IPremiumPackSellingWizard CreateInstance()
        {
            // The currency is read once here and used for all three offers and for the currency
            // sign in the discount text. This keeps every price in one wizard in the same
            // currency.
            var currency = _offerCurrencyProvider.GetCurrency();

            // The one-year product is sent as a one-time offer and the lifetime product as a
            // subscription. This factory only passes these tags along.
            var oneYearOffer = new Offer(_premiumPackPricesProvider.GetOneYearPrice(), Products.ConversionPremiumOneYear, PackType.ConversionPremium, OfferType.OneYear, currency);
            var unlimitedOffer = new Offer(_premiumPackPricesProvider.GetUnlimitedPrice(), Products.ConversionPremiumUnlimited, PackType.ConversionPremium, OfferType.Subscription, currency);

            // GetDiscountPrice is called once here and again for the text provider on the next
            // line. This offer is left out of the main offer array and reaches the UI only through
            // the discount view-model factory.
            var discountOffer = new Offer(_premiumPackPricesProvider.GetDiscountPrice(), Products.ConversionPremiumSale, PackType.ConversionPremium, OfferType.Subscription, currency);
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Monetization.Resources.Monetization.CarambaForGoldPack, _premiumPackPricesProvider.GetDiscount(), _premiumPackPricesProvider.GetDiscountPrice(), currency.ToCurrencySign());

            // This factory sees the discount offer and its text only. The one-year and unlimited
            // offers are passed separately below.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(discountOffer, giraffeOfferTextProvider, _premiumPackFormTextProvider, _availableExperiments);

            // Only the one-year and unlimited offers are listed here, in that order. A new UI
            // service is built for each wizard, around its own view-model factory.
            IPackSaleUiService packSaleUiService = new PackSaleUiService(
                new PackViewModelsFactory(
                    _keyValidationTextProvider,
                    _premiumPackFormTextProvider,
                    _premiumPackFeaturesTextProvider,
                    discountOfferViewModelFactory,
                    new[]
                    {
                        oneYearOffer, unlimitedOffer
                    },
                    _availableExperiments,
                    false,
                    false),
                _navigator,
                _dialogShower);

            // Each wizard gets its own state machine that starts in
            // PremiumPackSellingState.Initial. The wizard subscribes its handlers to this machine
            // in its constructor, so sharing one machine would make every wizard react to every
            // other wizard's triggers.
            return new PremiumPackSellingWizard(
                _premiumPack,
                _premiumPackLicenseChecker,
                new PremiumPackStateMachine(
                    _executor,
                    PremiumPackSellingState.Initial),
                packSaleUiService,
                _keyActivationStatisticsSender,
                _payPalPaymentSystem,
                _fastSpringPaymentSystem,
                _reactivateKeyService,
                _giraffeForPremiumPackDisplayCondition,
                _unlimitedDownloadsGift,
                _analytics,
                _paymentParametersBuilder,
                _availableExperiments,
                PackType.ConversionPremium);
        }
    }
}
