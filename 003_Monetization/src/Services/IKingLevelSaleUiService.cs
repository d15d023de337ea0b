/*
 * Takes offer and enter-key result handlers, opens offer, key-entry and success views, applies a
 * key validation result, and closes key entry.
 */
using Common.Tools;
using Monetization.ResultHandlers;

namespace Monetization.Services
{
    public interface IKingLevelSaleUiService
    {
        void InitializeViewModels(IOfferResultHandler handler,IEnterKeyResultHandler enterKeyHandler);
        void ShowOffer();
        void ShowEnterKey();
        void ShowEnterKeyInstalled(string key);

        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void ShowSuccessDialog();
        void CloseEnterKey();
    }
}
