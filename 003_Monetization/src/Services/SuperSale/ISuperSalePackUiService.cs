/*
 * UI contract for the super sale pack window, with the same members as the king level service:
 * offer, key entry, installed notice, validation feedback and success dialog. The spy exposes an
 * ISuperSalePackStateViewModel.
 */
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    public interface ISuperSalePackUiService
    {
        void InitializeViewModels(IOfferResultHandler handler, IEnterKeyResultHandler enterKeyHandler);
        void ShowOffer();
        void ShowEnterKey();
        void ShowEnterKeyInstalled(string key);

        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void ShowSuccessDialog();
        void CloseEnterKey();
    }

    public interface ISuperSalePackUiServiceSpy
    {
        ISuperSalePackStateViewModel ContainerViewModel { get; }
    }
}
