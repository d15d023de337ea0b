/*
 * UI contract for a pack sale window. InitializeViewModels takes the offer and enter-key handlers.
 * The Show methods then move between barrier, gift, offer, discount offer, key entry, installed
 * and success screens. Barrier and gift get their own view model and handler on each call, and key
 * validation results come back through ApplyKeyValidationResult.
 */
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IPackSaleUiService
    {
        void InitializeViewModels(IOfferResultHandler handler, IEnterKeyResultHandler enterKeyHandler);
        void ShowBarrier(IBarrierViewModel barierViewModel, IBarrierHandler handler);
        void ShowGift(IGiftViewModel giftViewModel, IGiftHandler handler);
        void ShowOffer();
        void ShowDiscountOffer();
        void ShowEnterKey();
        void ShowEnterKeyInstalled(string key);

        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);

        void CloseBarrier();
        void CloseGift();
        void ShowSuccessDialog();
        void CloseEnterKey();
    }

    public interface IPackSaleUiServiceSpy
    {
        IPackStateViewModel ContainerViewModel { get; }
    }
}
