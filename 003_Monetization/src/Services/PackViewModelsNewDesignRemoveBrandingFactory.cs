using System.Collections.Generic;
using Monetization.Services.TextProviders;
using Monetization.Payments;
using Monetization.ViewModels;
using Toggling.Experiments;
using Toggling.Experiments.SelviroNewDesignPurchaseWindowRbExperiment;

namespace Monetization.Services
{
    /// <summary>
    /// Uses the new-design container only for the NewDesign experiment variant; every other variant
    /// gets the base factory's container.
    /// </summary>
    public class PackViewModelsNewDesignRemoveBrandingFactory : PackViewModelsFactory
    {
        public PackViewModelsNewDesignRemoveBrandingFactory(
                IKeyValidationTextProvider keyValidationTextProvider,
                IPackFormsTextProvider packFormsTextProvider,
                IPackFeaturesTextProvider packFeaturesTextProvider,
                IDiscountOfferViewModelFactory discountOfferViewModelFactory,
                IEnumerable<IOffer> offers,
                IAvailableExperimentsRegistry availableExperiments,
                bool isReferralSystemEnabled,

                bool turquoisePurchaseWindowDesignEnabled = false) : base(keyValidationTextProvider, packFormsTextProvider, packFeaturesTextProvider,
                discountOfferViewModelFactory, offers, availableExperiments, isReferralSystemEnabled, turquoisePurchaseWindowDesignEnabled)
        {
        }

        public override IPackStateViewModel CreatePackContainerViewModel()
        {
            // Reads the variant on each call, so the choice follows the registry's current
            // assignment.
            if (_availableExperiments.Get<SelviroNewDesignPurchaseWindowRbExperiment, SelviroNewDesignPurchaseWindowRbExperimentVariants>().Variant != SelviroNewDesignPurchaseWindowRbExperimentVariants.Enabled)
            {
                return base.CreatePackContainerViewModel();
            }

            var packContainerViewModel = new PackStateViewModelNewDesignRemoveBranding(_packFormsTextProvider);
            return packContainerViewModel;
        }
    }
}
