/*
 * Builds new view models for the King level sale window on every call. It shares the text
 * providers, the offer sequence, the experiments registry and the referral flag given at
 * construction. The container and offer view models both receive the same forms text provider.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.KingLevel;
using Monetization.ViewModels;
using Toggling.Experiments;

namespace Monetization.Services.KingLevel
{
    public class KingLevelSaleViewModelsFactory : IKingLevelSaleViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IKingLevelFormTextProvider _packFormsTextProvider;
        /// <summary>
        /// Only the first offer is read, by CreateOfferViewModel, and the sequence is enumerated
        /// again on each such call.
        /// </summary>
        private readonly IEnumerable<IOffer> _offers;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly bool _isReferralSystemEnabled;

        public KingLevelSaleViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider, IKingLevelFormTextProvider packFormsTextProvider, 
            IEnumerable<IOffer> offers, 
            IAvailableExperimentsRegistry availableExperiments,
            bool isReferralSystemEnabled
            )
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _packFormsTextProvider = packFormsTextProvider;
            _offers = offers;
            _availableExperiments = availableExperiments;
            _isReferralSystemEnabled = isReferralSystemEnabled;
        }

        public IKingLevelStateViewModel CreatePackContainerViewModel()
        {
            return new KingLevelStateViewModel(_packFormsTextProvider);
        }

        public IEnterKeyViewModel CreateEnterKeyViewModel()
        {
            return new EnterKeyViewModel(_keyValidationTextProvider, _isReferralSystemEnabled);
        }

        public ISingleOfferViewModel CreateOfferViewModel()
        {
            // First throws InvalidOperationException when the sequence is empty, so at least one
            // offer must be supplied; any further offers are ignored.
            return new KingLevelOfferViewModel(_offers.First(), _packFormsTextProvider, _availableExperiments);
        }
    }
}
