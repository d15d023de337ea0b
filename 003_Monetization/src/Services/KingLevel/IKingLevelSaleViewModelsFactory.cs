/*
 * Creates the king level container, enter-key and single-offer view models; there is no discount
 * offer view model.
 */
using Monetization.ViewModels;

namespace Monetization.Services.KingLevel
{
    public interface IKingLevelSaleViewModelsFactory
    {
        IKingLevelStateViewModel CreatePackContainerViewModel();
        IEnterKeyViewModel CreateEnterKeyViewModel();
        ISingleOfferViewModel CreateOfferViewModel();
    }
}
