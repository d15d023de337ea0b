/*
 * Creates the view models for a pack sale window from dependencies fixed at construction. The
 * container and offer view models use the pack form texts, and the enter-key view model gets the
 * validation texts and the referral flag. The discount offer is built by a separate factory, and
 * the offer's price layout depends on how many offers there are. Each Create call returns a new
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using Toggling.Experiments;

namespace Monetization.Services
{
    /// <summary>
    /// Builds the view models for one pack sale window. Each call returns a new instance, while the
    /// texts, offers and flags are fixed at construction.
    /// </summary>
    public class PackViewModelsFactory : IPackViewModelsFactory
    {
        /// <summary>
        /// Protected so that a subclass overriding CreatePackContainerViewModel can reach them.
        /// </summary>
        protected readonly IPackFormsTextProvider _packFormsTextProvider;
        protected readonly IAvailableExperimentsRegistry _availableExperiments;

        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IDiscountOfferViewModelFactory _discountOfferViewModelFactory;
        /// <summary>
        /// Counted each time an offer view model is built, and handed to that view model as it is.
        /// </summary>
        private readonly IEnumerable<IOffer> _offers;
        private readonly bool _isReferralSystemEnabled;
        /// <summary>
        /// Read only when there are at least three offers.
        /// </summary>
        private readonly bool _turquoisePurchaseWindowDesignEnabled;

        public PackViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider,
            IPackFormsTextProvider packFormsTextProvider,
            IPackFeaturesTextProvider packFeaturesTextProvider,
            IDiscountOfferViewModelFactory discountOfferViewModelFactory,
            IEnumerable<IOffer> offers,
            IAvailableExperimentsRegistry availableExperiments,
            bool isReferralSystemEnabled = false,
            bool turquoisePurchaseWindowDesignEnabled = false)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _discountOfferViewModelFactory = discountOfferViewModelFactory;
            _offers = offers;
            _availableExperiments = availableExperiments;
            _isReferralSystemEnabled = isReferralSystemEnabled;
            _turquoisePurchaseWindowDesignEnabled = turquoisePurchaseWindowDesignEnabled;
        }

        public virtual IPackStateViewModel CreatePackContainerViewModel()
        {
            return new PackStateViewModel(_packFormsTextProvider);
        }

        public IEnterKeyViewModel CreateEnterKeyViewModel()
        {
            return new EnterKeyViewModel(_keyValidationTextProvider, _isReferralSystemEnabled);
        }

        public IOfferViewModel CreateOfferViewModel()
        {
            return new OfferViewModel(_offers, _packFormsTextProvider, _packFeaturesTextProvider, GetPricesViewType());
        }

        /// <summary>
        /// Delegates entirely to the injected discount factory, so none of this factory's texts or
        /// offers reach that view model.
        /// </summary>
        public IDiscountOfferViewModel CreateDiscountOfferViewModel()
        {
            return _discountOfferViewModelFactory.CreateDiscountOfferViewModel();
        }

        /// <summary>
        /// Two offers get the two-price block; three get the three-price block, turquoise when that
        /// design is on.
        /// </summary>
        private OfferPricesViewType GetPricesViewType()
        {
            // Example: with 0, 1 or 2 offers the result is TwoPrices. With 3 or more it is
            // ThreePrices, or TurquoiseThreePrices when the turquoise flag is on.
            if (_offers.Count() < 3)
            {
                return OfferPricesViewType.TwoPrices;
            }

            return _turquoisePurchaseWindowDesignEnabled ? OfferPricesViewType.TurquoiseThreePrices : OfferPricesViewType.ThreePrices;
        }
    }
}
