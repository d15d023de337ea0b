/*
 * Extends PackViewModelsFactory, passing its constructor arguments through and overriding only the
 * pack container view model; everything else the base builds is unchanged.
 */
using System.Collections.Generic;
using Monetization.Services.TextProviders;
using Monetization.Payments;
using Monetization.ViewModels;
using Toggling.Experiments;
using Toggling.Experiments.SelviroNewDesignPurchaseWindowRbExperiment;

namespace Monetization.Services
{
    /// <summary>
    /// Uses the new-design container only when newFormDesignRb is set; otherwise the base
    /// factory's container. newFormDesign is the base factory's purchase window design; no referral link.
    /// </summary>
    public class PackViewModelsNewDesignRemoveBrandingFactory : PackViewModelsFactory
    {
        /// <summary>
        /// Chosen once at construction, so every CreatePackContainerViewModel call on this instance
        /// takes the same branch.
        /// </summary>
        private readonly bool _newFormDesignRb;

        public PackViewModelsNewDesignRemoveBrandingFactory(
                IKeyValidationTextProvider keyValidationTextProvider,
                IPackFormsTextProvider packFormsTextProvider,
                IPackFeaturesTextProvider packFeaturesTextProvider,
                IDiscountOfferViewModelFactory discountOfferViewModelFactory,
                IEnumerable<IOffer> offers,
                IAvailableExperimentsRegistry availableExperiments,
                bool newFormDesign,

                bool newFormDesignRb) : base(keyValidationTextProvider, packFormsTextProvider, packFeaturesTextProvider,
                discountOfferViewModelFactory, offers, availableExperiments, false, newFormDesign)
        {
            _newFormDesignRb = newFormDesignRb;
        }

        /// <summary>
        /// With the flag off this returns whatever the base produces; with it on, a
        /// PackStateViewModelNewDesignRemoveBranding built only from the forms text provider, so
        /// the other providers, offers and experiments play no part in it.
        /// </summary>
        public override IPackStateViewModel CreatePackContainerViewModel()
        {
            if (!_newFormDesignRb)
            {
                return base.CreatePackContainerViewModel();
            }

            return new PackStateViewModelNewDesignRemoveBranding(_packFormsTextProvider);
        }
    }
}
