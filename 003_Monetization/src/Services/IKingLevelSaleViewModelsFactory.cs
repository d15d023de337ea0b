/*
 * Creates the three view models of the sale UI: the state container, key entry and the offer.
 */
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IKingLevelSaleViewModelsFactory
    {
        IKingLevelStateViewModel CreatePackContainerViewModel();
        IEnterKeyViewModel CreateEnterKeyViewModel();
        IKingLevelOfferViewModel CreateOfferViewModel();
    }
}
