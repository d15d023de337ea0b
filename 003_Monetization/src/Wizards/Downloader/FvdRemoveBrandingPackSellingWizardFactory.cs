/*
 * Each call to CreateInstance builds a new selling wizard for the remove-branding pack. It uses
 * the same construction path as the conversion factory, but with the FvdRemoveBranding products
 * and pack type. The stored services are shared across all wizards this factory makes.
 * CreateInstance reads the currency and prices anew, builds the three offers and their view-model
 * and UI layers, and wires them to a fresh state machine that starts in the initial state.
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
    /// Apart from the product identifiers and PackType.FvdRemoveBranding, this factory does what
    /// the conversion factory does. Keep the two in step when the offer or UI wiring changes.
    /// </summary>
    public class FvdRemoveBrandingPackSellingWizardFactory : IFvdRemoveBrandingPackSellingWizardFactory
    {
        /// <summary>
        /// The field name is _premiumPack, but this is simply the pack passed in. Each wizard
        /// checks whether it is installed and activates keys on it.
        /// </summary>
        private readonly IPack _premiumPack;
        private readonly INavigator _navigator;
        /// <summary>
        /// The one-year, unlimited and discount prices and the discount value all come from here.
        /// They are read on each CreateInstance call rather than cached in a field.
        /// </summary>
        private readonly IPackTwoPricesProviderWithDiscount _premiumPackPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _premiumPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        /// <summary>
        /// This field and the next have the same type. Their order decides which one the wizard
        /// uses for PayPal and which for FastSpring, and the compiler will not catch a swap.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IPackFormsTextProvider _premiumPackFormTextProvider;
        private readonly IPackFeaturesTextProvider _premiumPackFeaturesTextProvider;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// Given to the wizard. If IsApplicable returns false when the discount offer is due, the
        /// wizard closes the flow instead of showing it.
        /// </summary>
        private readonly IBusinessFeature _giraffeForPremiumPackDisplayCondition;
        private readonly IGift _unlimitedDownloadsGift;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// One builder instance is passed to all wizards made here. Each wizard adds and later
        /// removes the sales-pipeline parameter on it.
        /// </summary>
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;

        public FvdRemoveBrandingPackSellingWizardFactory(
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
            // Read once, so the three offers and the discount text's currency sign all use this
            // currency.
            var currency = _offerCurrencyProvider.GetCurrency();

            // The one-year offer is typed OfferType.OneYear. The unlimited offer on the next line
            // and the discount offer below are both typed OfferType.Subscription.
            var oneYearOffer = new Offer(_premiumPackPricesProvider.GetOneYearPrice(), Products.FvdRemoveBrandingPackOneYear, PackType.FvdRemoveBranding, OfferType.OneYear, currency);
            var unlimitedOffer = new Offer(_premiumPackPricesProvider.GetUnlimitedPrice(), Products.FvdRemoveBrandingPackUnlimited, PackType.FvdRemoveBranding, OfferType.Subscription, currency);

            // The discount offer is priced with GetDiscountPrice, which is called again for the
            // text provider. It is kept out of the offer array and shown only through the discount
            // view-model factory.
            var discountOffer = new Offer(_premiumPackPricesProvider.GetDiscountPrice(), Products.FvdRemoveBrandingPackSale, PackType.FvdRemoveBranding, OfferType.Subscription, currency);
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Monetization.Resources.Monetization.CarambaForGoldPack, _premiumPackPricesProvider.GetDiscount(), _premiumPackPricesProvider.GetDiscountPrice(), currency.ToCurrencySign());

            // Combines the discount offer with its text and the experiment registry. The resulting
            // factory goes into the pack view-model factory below.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(discountOffer, giraffeOfferTextProvider, _premiumPackFormTextProvider, _availableExperiments);

            // The UI service, its view-model factory and the two-offer array are all built fresh
            // here. No two wizards share them.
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

            // Since the pack type is FvdRemoveBranding and not Premium, ShowOffer skips the
            // soft-offerwall analytics for this wizard.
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
                PackType.FvdRemoveBranding);
        }
    }
}
