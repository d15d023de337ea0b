using System;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Shows the standalone key entry window through the navigator. InitializeViewModel must run
    /// exactly once, before the other methods, which throw InvalidOperationException until it has.
    /// </summary>
    public class AlreadyHaveKeyUiService : IAlreadyHaveKeyUiService, IAlreadyHaveKeyUiServiceSpy
    {
        private readonly INavigator _navigator;

        public AlreadyHaveKeyUiService(INavigator navigator)
        {
            _navigator = navigator;
        }

        public IAlreadyHaveKeyViewModel AlreadyHaveKeyViewModel { get; private set; }

        public void InitializeViewModel(IAlreadyHaveKeyTextProvider textProvider, IAlreadyHaveKeyResultHandler resultHandler)
        {
            if (AlreadyHaveKeyViewModel != null)
            {
                throw new InvalidOperationException("Already initialized");
            }

            AlreadyHaveKeyViewModel = new AlreadyHaveKeyViewModel(textProvider);
            AlreadyHaveKeyViewModel.OnKeyPropertyChanged += resultHandler.HandleKeyChanged;
            AlreadyHaveKeyViewModel.OnAcceptButtonClicked += resultHandler.HandleEnteredKeyAccept;
            AlreadyHaveKeyViewModel.OnReactivateLinkClicked += resultHandler.HandleReactivateKey;
            AlreadyHaveKeyViewModel.OnCancel += resultHandler.HandleCancel;
        }

        public void ShowEnterKey()
        {
            EnsureInitialized();
            _navigator.NavigateTo(AlreadyHaveKeyViewModel);
        }

        public void CloseEnterKey()
        {
            EnsureInitialized();
            _navigator.CloseByInstance(AlreadyHaveKeyViewModel);
        }

        /// <summary>
        /// The key is assigned only when it differs from the checked one, so an unchanged key does
        /// not raise another key change.
        /// </summary>
        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnsureInitialized();
            if (!Equals(AlreadyHaveKeyViewModel.Key, keyValidationResult.Key))
            {
                AlreadyHaveKeyViewModel.Key = keyValidationResult.Key;
            }
            AlreadyHaveKeyViewModel.KeyValidationResult = keyValidationResult;
        }

        private void EnsureInitialized()
        {
            if (AlreadyHaveKeyViewModel == null)
            {
                throw new InvalidOperationException("Not initialized");
            }
        }
    }
}
