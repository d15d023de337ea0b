/*
 * UI contract for the already-have-key dialog. InitializeViewModel wires in the texts and the
 * result handler. The dialog is then shown, given key validation results and closed. The spy
 * interface exposes its view model for inspection.
 */
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IAlreadyHaveKeyUiService
    {
        void InitializeViewModel(TextProviders.IAlreadyHaveKeyTextProvider textProvider, IAlreadyHaveKeyResultHandler resultHandler);

        void ShowEnterKey();
        void CloseEnterKey();

        void ApplyKeyValidationResult(Common.Tools.KeyValidationResult keyValidationResult);
    }

    public interface IAlreadyHaveKeyUiServiceSpy
    {
        IAlreadyHaveKeyViewModel AlreadyHaveKeyViewModel { get; }
    }
}
