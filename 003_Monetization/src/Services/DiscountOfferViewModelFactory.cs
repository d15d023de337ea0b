/*
 * Builds discount-offer view models from one offer, two text providers and an experiments
 * registry, all fixed at construction, so every view model from one factory shares those
 * instances. A stub factory is also available that yields AlwaysInvisibleDiscountOfferViewModel
 * objects instead.
 */
using System;
using Toggling.Experiments;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services
{
    public class DiscountOfferViewModelFactory : IDiscountOfferViewModelFactory
    {
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IOffer _offer;
        private readonly IDiscountOfferTextProvider _discountOfferTextProvider;
        private readonly IPackFormsTextProvider _packFormsTextProvider;

        public DiscountOfferViewModelFactory(IOffer offer, IDiscountOfferTextProvider discountOfferTextProvider, IPackFormsTextProvider packFormsTextProvider, IAvailableExperimentsRegistry availableExperiments)
        {
            // The experiments registry is not null-checked, unlike the other three arguments, and
            // may be passed on to view models as null.
            _availableExperiments = availableExperiments;
            _offer = offer ?? throw new ArgumentNullException(nameof(offer));
            _discountOfferTextProvider = discountOfferTextProvider ?? throw new ArgumentNullException(nameof(discountOfferTextProvider));
            _packFormsTextProvider = packFormsTextProvider ?? throw new ArgumentNullException(nameof(packFormsTextProvider));
        }

        /// <summary>
        /// Each call builds a new view model; none are cached.
        /// </summary>
        public IDiscountOfferViewModel CreateDiscountOfferViewModel()
        {
            return new DiscountOfferViewModel(_offer, _discountOfferTextProvider, _packFormsTextProvider, _availableExperiments);
        }

        /// <summary>
        /// Callers reach the stub through this static method, since the stub class has no access
        /// modifier and is therefore internal to the assembly.
        /// </summary>
        public static IDiscountOfferViewModelFactory GetStub()
        {
            return new DiscountOfferViewModelStubFactory();
        }
    }

    class DiscountOfferViewModelStubFactory : IDiscountOfferViewModelFactory
    {
        public IDiscountOfferViewModel CreateDiscountOfferViewModel()
        {
            return new AlwaysInvisibleDiscountOfferViewModel();
        }
    }
}
