/*
 * Creates new view models for the super sale window on each call, from dependencies fixed at
 * construction. It holds a single offer plus a currency provider, a pack set model and a culture,
 * and all four go only to the offer view model. The concrete SuperSaleFormsTextProvider is passed
 * to both the container and the offer view model.
 */
using System.Globalization;
using Monetization.Model.SELVIRO;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using Toggling.Experiments;

namespace Monetization.Services.SuperSale
{
    public class SuperSalePackViewModelsFactory : ISuperSalePackViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly SuperSaleFormsTextProvider _packFormsTextProvider;
        /// <summary>
        /// Passed to each enter-key view model, so every enter-key page created here shares one
        /// referral setting.
        /// </summary>
        private readonly bool _isReferralSystemEnabled;
        private readonly IOffer _offer;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly SuperSalePacksSetModel _superSalePackSetModel;
        /// <summary>
        /// Handed unchanged to the offer view model; this factory formats nothing itself.
        /// </summary>
        private readonly CultureInfo _cultureInfo;

        public SuperSalePackViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider,
            SuperSaleFormsTextProvider packFormsTextProvider,
            IOffer offer,
            IAvailableExperimentsRegistry availableExperiments, 
            IOfferCurrencyProvider offerCurrencyProvider,
            SuperSalePacksSetModel superSalePackSetModel,
            CultureInfo cultureInfo,
            bool isReferralSystemEnabled
            )
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _packFormsTextProvider = packFormsTextProvider;
            _offer = offer;
            _availableExperiments = availableExperiments;
            _offerCurrencyProvider = offerCurrencyProvider;
            _superSalePackSetModel = superSalePackSetModel;
            _cultureInfo = cultureInfo;
            _isReferralSystemEnabled = isReferralSystemEnabled;
        }

        public ISuperSalePackStateViewModel CreatePackContainerViewModel()
        {
            return new SuperSalePackViewModel(_packFormsTextProvider);
        }

        public IEnterKeyViewModel CreateEnterKeyViewModel()
        {
            return new EnterKeyViewModel(_keyValidationTextProvider, _isReferralSystemEnabled);
        }

        public ISingleOfferViewModel CreateOfferViewModel()
        {
            // Each call returns a new view model, but all of them wrap the same IOffer and pack
            // set model objects.
            return new SuperSaleOfferViewModel(_offer, _availableExperiments, _offerCurrencyProvider, _superSalePackSetModel, _cultureInfo, _packFormsTextProvider);
        }
    }
}
