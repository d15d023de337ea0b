/*
 * Manages the super sale window, whose container view model switches between an offer page and an
 * enter-key page, both made by the factory and shown through the navigator. A single
 * InitializeViewModels call must come before anything else: it builds the pages and subscribes the
 * offer and enter-key result handlers. The other public methods throw InvalidOperationException
 * without it. Show methods switch the page and call NavigateTo only while the container is not
 * marked visible, and closing resets that mark.
 */
using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    public class SuperSalePackUiService : ISuperSalePackUiService, ISuperSalePackUiServiceSpy
    {
        private readonly ISuperSalePackViewModelsFactory _superSalePackViewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _notifyDialogShower;
        /// <summary>
        /// True from a NavigateTo in EnsureContainerViewVisible until the next close, whether that
        /// close comes from CloseEnterKey or from the close click.
        /// </summary>
        private bool _containerViewVisible = false;
        private bool _isInitialized;

        public SuperSalePackUiService(ISuperSalePackViewModelsFactory superSalePackViewModelsFactory, INavigator navigator, INotifyDialogShower notifyDialogShower)
        {
            _superSalePackViewModelsFactory = superSalePackViewModelsFactory;
            _navigator = navigator;
            _notifyDialogShower = notifyDialogShower;
        }

        public void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
        {
            if (_isInitialized)
            {
                throw new InvalidOperationException("Already initialized");
            }
            _isInitialized = true;

            // Must come before the two helpers, which assign the offer and enter-key pages into
            // this container.
            ContainerViewModel = _superSalePackViewModelsFactory.CreatePackContainerViewModel();
            InitializeOfferViewModel(offerHandler);
            InitializeEnterKeyViewModel(enterKeyHandler);

            // HandleClose is subscribed before the flag reset, so it still sees the container as
            // visible when it runs.
            ContainerViewModel.OnCloseClicked += offerHandler.HandleClose;
            ContainerViewModel.OnCloseClicked += delegate { _containerViewVisible = false; };
        }

        private void InitializeOfferViewModel(IOfferResultHandler offerHandler)
        {
            ContainerViewModel.OfferViewModel = _superSalePackViewModelsFactory.CreateOfferViewModel();
            ContainerViewModel.OfferViewModel.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
            ContainerViewModel.OfferViewModel.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
            ContainerViewModel.OfferViewModel.OnFastSpringButtonClicked += offerHandler.HandlePayWithFastSpring;
        }

        private void InitializeEnterKeyViewModel(IEnterKeyResultHandler enterKeyHandler)
        {
            ContainerViewModel.EnterKeyViewModel = _superSalePackViewModelsFactory.CreateEnterKeyViewModel();
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += enterKeyHandler.HandleEnteredKeyAccept;
            // Reacts to the Key property alone and passes the key of whichever enter-key page the
            // container holds when the change fires.
            ContainerViewModel.EnterKeyViewModel.PropertyChanged += delegate (object o, System.ComponentModel.PropertyChangedEventArgs args)
            {
                if (args.PropertyName == "Key")
                {
                    enterKeyHandler.HandleKeyChanged(ContainerViewModel.EnterKeyViewModel.Key);
                }
            };
            ContainerViewModel.EnterKeyViewModel.OnGetKeyLinkClicked += (o, args) => enterKeyHandler.HandleGetKeyLink();
            // Like the handlers around it, this reads the key from the container at click time
            // rather than from the event arguments.
            ContainerViewModel.EnterKeyViewModel.OnReactivateKeyClicked += (o, args) => enterKeyHandler.HandleReactivateKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
            ContainerViewModel.EnterKeyViewModel.OnEnterKeyButtonClicked += (o, args) => enterKeyHandler.HandleEnteredKeyAccept(ContainerViewModel.EnterKeyViewModel.Key);
            ContainerViewModel.EnterKeyViewModel.OnGetFreeKeyClicked += (o, args) => enterKeyHandler.HandleGetFreeKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
        }

        public ISuperSalePackStateViewModel ContainerViewModel { get; private set; }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnsureInitialized();

            var viewModel = ContainerViewModel.EnterKeyViewModel;
            // Equals is called on the current key, so it must not be null. An unchanged key is
            // left alone, so Key is written only when it differs; the handler above forwards that
            // write to HandleKeyChanged.
            if (!viewModel.Key.Equals(keyValidationResult.Key))
            {
                viewModel.Key = keyValidationResult.Key;
            }
            viewModel.KeyValidationResult = keyValidationResult;
        }

        public void CloseEnterKey()
        {
            EnsureInitialized();
            // Closes without checking the flag, then clears it so the next Show call navigates.
            _navigator.CloseByInstance(ContainerViewModel);
            _containerViewVisible = false;
        }

        public void ShowEnterKey()
        {
            EnsureInitialized();
            ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowEnterKeyInstalled(string key)
        {
            EnsureInitialized();
            // The fresh enter-key page gets just one handler, which closes the window on accept;
            // the earlier page keeps the handlers wired during initialization.
            ContainerViewModel.EnterKeyViewModel = _superSalePackViewModelsFactory.CreateEnterKeyViewModel();
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += s => CloseEnterKey();
            // Key is set before the validation result, so the equality check in
            // ApplyKeyValidationResult finds a match and only the result is stored. That result is
            // valid with all other flags false.
            ContainerViewModel.EnterKeyViewModel.Key = key;
            ContainerViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            ApplyKeyValidationResult(new KeyValidationResult(valid: true, alreadyActivated: false, key: key, hasAlreadyInstalledOnCurrentPc: false, hasAlreadyBeenActivated: false, expired: false));
            ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowOffer()
        {
            EnsureInitialized();
            ContainerViewModel.SwitchTo(ContainerViewModel.OfferViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowSuccessDialog()
        {
            EnsureInitialized();
            // Only displays the notify dialog and leaves the container as it is.
            _notifyDialogShower.Show();
        }

        private void EnsureInitialized()
        {
            if (!_isInitialized)
            {
                throw new InvalidOperationException("Not initialized");
            }
        }

        private void EnsureContainerViewVisible()
        {
            // Guards repeated Show calls: the first one navigates and sets the flag, and later
            // ones only switch pages until a close clears it.
            if (!_containerViewVisible)
            {
                _containerViewVisible = true;
                _navigator.NavigateTo(ContainerViewModel);
            }
        }
    }
}
