/*
 * Creates the container, offer, discount offer and enter-key view models that a pack sale window
 * switches between.
 */
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IPackViewModelsFactory
    {
        IPackStateViewModel CreatePackContainerViewModel();
        IEnterKeyViewModel CreateEnterKeyViewModel();
        IOfferViewModel CreateOfferViewModel();
        IDiscountOfferViewModel CreateDiscountOfferViewModel();
    }
}
