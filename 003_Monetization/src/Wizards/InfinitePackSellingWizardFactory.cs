/*
 * Builds a fresh infinite-pack selling wizard on each CreateInstance call. The factory only holds
 * the injected dependencies. On each call it reads both prices and wraps them in a one-year and an
 * unlimited offer. It then builds a new UI service around a view model factory holding those
 * offers, and hands that service, together with a new state machine, to the wizard. Wizards from
 * one factory therefore share the pack, license checker, payment systems and analytics, but never
 * a state machine or UI service.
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
using Monetization.Services.TextProviders;
using Toggling.Experiments;

namespace Monetization.Wizards
{
    public class InfinitePackSellingWizardFactory : IInfinitePackSellingWizardFactory
    {
        private readonly IPack _infinitePack;
        private readonly INavigator _navigator;
        private readonly IPackTwoPricesProvider _packTwoPricesProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _infinitePackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IAnalytics _analytic;
        private readonly IAvailableExperimentsRegistry _availableExperiments;

        public InfinitePackSellingWizardFactory(IPack infinitePack, INavigator navigator, IPackTwoPricesProvider packTwoPricesProvider,
            IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker infinitePackLicenseChecker, INotifyDialogShower dialogShower,
            IExecutor asyncExecutor, IKeyActivationStatisticsSender keyActivationStatisticsSender, IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem, IPackFormsTextProvider packFormsTextProvider, IPackFeaturesTextProvider packFeaturesTextProvider,
            IAnalytics analytic, IAvailableExperimentsRegistry availableExperiments)
        {
            _infinitePack = infinitePack;
            _navigator = navigator;
            _packTwoPricesProvider = packTwoPricesProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _infinitePackLicenseChecker = infinitePackLicenseChecker;
            _dialogShower = dialogShower;
            _asyncExecutor = asyncExecutor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _analytic = analytic;
            _availableExperiments = availableExperiments;
        }

        /// <summary>
        /// Prices are fetched on every call, so each wizard shows the prices current when it was
        /// created, not when the factory was built.
        /// </summary>
        public IInfinitePackSellingWizard CreateInstance()
        {
            Offer oneYearOffer = new Offer(
                _packTwoPricesProvider.GetOneYearPrice(),
                Products.InfinitePackOneYear,
                PackType.Infinite,
                OfferType.OneYear);
            // Both offers carry PackType.Infinite, and their OfferType decides which click event
            // the wizard reports, so Unlimited here must stay paired with the unlimited price and
            // product.
            Offer unlimitedOffer = new Offer(
                _packTwoPricesProvider.GetUnlimitedPrice(),
                Products.InfinitePackUnlimited,
                PackType.Infinite,
                OfferType.Unlimited);

            // The offers are passed in the order one-year, then unlimited. The navigator and
            // dialog shower go to the UI service, while the text providers and experiments
            // registry go to the view model factory.
            IPackSaleUiService packSaleUiService = new PackSaleUiService(
                new PackViewModelsFactory(_keyValidationTextProvider, _packFormsTextProvider, _packFeaturesTextProvider, DiscountOfferViewModelFactory.GetStub(), new[] {oneYearOffer, unlimitedOffer}, _availableExperiments, false, false),
                _navigator, _dialogShower);

            // Each wizard gets its own state machine starting in State.Initial, so a new wizard
            // starts from the beginning even if an earlier one was left mid-flow.
            return new InfinitePackSellingWizard(
                _infinitePack,
                _infinitePackLicenseChecker,
                new InfinitePackStateMachine(_asyncExecutor, InfinitePackStateMachine.State.Initial),
                packSaleUiService,
                _keyActivationStatisticsSender,
                _payPalPaymentSystem,
                _fastSpringPaymentSystem,
                _analytic);
        }
    }
}
