/*
 * UI contract for the king level sale window. Compared with IPackSaleUiService, it has no barrier,
 * gift or discount screens, and its offer is a single-offer view model. Handlers go in through
 * InitializeViewModels, and the spy exposes the container view model.
 */
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services.KingLevel
{
    public interface IKingLevelSaleUiService
    {
        void InitializeViewModels(IOfferResultHandler handler, IEnterKeyResultHandler enterKeyHandler);
        void ShowOffer();
        void ShowEnterKey();
        void ShowEnterKeyInstalled(string key);

        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void ShowSuccessDialog();
        void CloseEnterKey();
    }

    public interface IKingLevelSaleUiServiceSpy
    {
        IKingLevelStateViewModel ContainerViewModel { get; }
    }
}
