/*
 * Presents the pack sale screens by switching one container view model between its offer, discount
 * offer and enter-key children. It opens the container through the navigator only when the
 * container is not already shown. _containerViewVisible records that, and each path that closes
 * the container clears it, so the next Show opens it again. User actions on the children are
 * forwarded to the handlers wired in InitializeViewModels. The barrier and gift windows are kept
 * in fields so their Close methods close the same instance, and the success notice goes through
 * the notify dialog shower.
 */
using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Drives the pack sale screens inside one container view: offer, discount offer and key entry.
    /// The barrier and the gift are separate windows. InitializeViewModels must run exactly once,
    /// before the other container methods, which throw InvalidOperationException until it has.
    /// </summary>
    public class PackSaleUiService : IPackSaleUiService, IPackSaleUiServiceSpy
    {
        private readonly IPackViewModelsFactory _packViewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _notifyDialogShower;
        /// <summary>
        /// True while the container is open through the navigator. It keeps each Show from
        /// navigating to the container a second time.
        /// </summary>
        private bool _containerViewVisible;
        private bool _isInitialized;
        /// <summary>
        /// Null when no barrier is open: it is set by ShowBarrier and cleared by CloseBarrier.
        /// </summary>
        private IBarrierViewModel _barrierViewModel;
        private IGiftViewModel _giftViewModel;

        public PackSaleUiService(IPackViewModelsFactory packViewModelsFactory, INavigator navigator, INotifyDialogShower notifyDialogShower)
        {
            _packViewModelsFactory = packViewModelsFactory;
            _navigator = navigator;
            _notifyDialogShower = notifyDialogShower;
        }

        /// <summary>
        /// Null until InitializeViewModels runs.
        /// </summary>
        public IPackStateViewModel ContainerViewModel { get; private set; }

        public void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
        {
            if (_isInitialized)
            {
                throw new InvalidOperationException("Already initialized");
            }
            // Set before the view models are built, so a second call throws even if the first one
            // failed partway.
            _isInitialized = true;

            ContainerViewModel = _packViewModelsFactory.CreatePackContainerViewModel();
            InitializeOfferViewModel(offerHandler);
            // Both offer screens send their buttons to the same handler methods.
            InitializeDiscountOfferViewModel(offerHandler);
            InitializeEnterKeyViewModel(enterKeyHandler);

            // The closed window is marked hidden before the handler runs, so a screen the close
            // leads to (the discount offer) navigates to the container again.
            ContainerViewModel.OnCloseClicked += delegate { _containerViewVisible = false; };
            ContainerViewModel.OnCloseClicked += offerHandler.HandleClose;
        }

        private void InitializeOfferViewModel(IOfferResultHandler offerHandler)
        {
            ContainerViewModel.OfferViewModel = _packViewModelsFactory.CreateOfferViewModel();
            ContainerViewModel.OfferViewModel.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
            ContainerViewModel.OfferViewModel.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
            ContainerViewModel.OfferViewModel.OnFastSpringButtonClicked += offerHandler.HandlePayWithFastSpring;
        }

        private void InitializeDiscountOfferViewModel(IOfferResultHandler offerHandler)
        {
            ContainerViewModel.DiscountOfferViewModel = _packViewModelsFactory.CreateDiscountOfferViewModel();
            ContainerViewModel.DiscountOfferViewModel.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
            ContainerViewModel.DiscountOfferViewModel.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
            ContainerViewModel.DiscountOfferViewModel.OnFastSpringButtonClicked += offerHandler.HandlePayWithFastSpring;
        }

        private void InitializeEnterKeyViewModel(IEnterKeyResultHandler enterKeyHandler)
        {
            ContainerViewModel.EnterKeyViewModel = _packViewModelsFactory.CreateEnterKeyViewModel();
            // The accept button and the enter-key button below both end in HandleEnteredKeyAccept.
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += enterKeyHandler.HandleEnteredKeyAccept;
            // Only changes to "Key" are forwarded.
            ContainerViewModel.EnterKeyViewModel.PropertyChanged += delegate (object o, System.ComponentModel.PropertyChangedEventArgs args)
            {
                if (args.PropertyName == nameof(IEnterKeyViewModel.Key))
                {
                    // Reads the key from whichever enter-key view model the container holds when
                    // the change is raised.
                    enterKeyHandler.HandleKeyChanged(ContainerViewModel.EnterKeyViewModel.Key);
                }
            };
            ContainerViewModel.EnterKeyViewModel.OnGetKeyLinkClicked += (o, args) => enterKeyHandler.HandleGetKeyLink();
            ContainerViewModel.EnterKeyViewModel.OnReactivateKeyClicked += (o, args) => enterKeyHandler.HandleReactivateKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
            ContainerViewModel.EnterKeyViewModel.OnEnterKeyButtonClicked += (o, args) => enterKeyHandler.HandleEnteredKeyAccept(ContainerViewModel.EnterKeyViewModel.Key);
            ContainerViewModel.EnterKeyViewModel.OnGetFreeKeyClicked += (o, args) => enterKeyHandler.HandleGetFreeKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
        }

        /// <summary>
        /// The barrier is its own window; its buttons go to the handler, which is told once it is
        /// shown.
        /// </summary>
        public void ShowBarrier(IBarrierViewModel barierViewModel, IBarrierHandler handler)
        {
            // Handlers are added to the given view model on every call. A barrier already held in
            // the field is replaced here without being closed.
            _barrierViewModel = barierViewModel;
            _barrierViewModel.AcceptOfferPressed += handler.HandleAccept;
            _barrierViewModel.ClosePressed += handler.HandleClose;
            _navigator.NavigateTo(_barrierViewModel);
            // Called after navigation, so the handler runs with the barrier already shown.
            handler.HandleShown();
        }

        public void CloseBarrier()
        {
            // Does nothing when no barrier is open. Clearing the field makes a repeated close do
            // nothing as well.
            if (_barrierViewModel != null)
            {
                _navigator.CloseByInstance(_barrierViewModel);
                _barrierViewModel = null;
            }
        }

        public void ShowGift(IGiftViewModel giftViewModel, IGiftHandler handler)
        {
            _giftViewModel = giftViewModel;
            _giftViewModel.ContinuePressed += handler.HandleContinue;
            _navigator.NavigateTo(_giftViewModel);
            // As with the barrier, the handler is told only after the gift window is navigated to.
            handler.HandleShown();
        }

        public void CloseGift()
        {
            if (_giftViewModel != null)
            {
                _navigator.CloseByInstance(_giftViewModel);
                _giftViewModel = null;
            }
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnsureInitialized();

            var viewModel = ContainerViewModel.EnterKeyViewModel;
            // Equals treats two null keys as equal, so in that case nothing is assigned.
            if (!Equals(viewModel.Key, keyValidationResult.Key))
            {
                viewModel.Key = keyValidationResult.Key;
            }
            // The result is applied even when the key is unchanged.
            viewModel.KeyValidationResult = keyValidationResult;
        }

        /// <summary>
        /// Closes the whole container and marks it hidden so the next Show navigates again.
        /// </summary>
        public void CloseEnterKey()
        {
            EnsureInitialized();
            // Closes the container whichever child it shows, including either offer.
            _navigator.CloseByInstance(ContainerViewModel);
            _containerViewVisible = false;
        }

        public void ShowEnterKey()
        {
            EnsureInitialized();
            // Switching before EnsureContainerViewVisible means a newly opened container already
            // shows key entry.
            ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
            EnsureContainerViewVisible();
        }

        /// <summary>
        /// Replaces the enter-key view model with a read-only one showing the installed key;
        /// accepting only closes the container.
        /// </summary>
        public void ShowEnterKeyInstalled(string key)
        {
            EnsureInitialized();
            // The new view model gets only an accept subscription that closes the container. The
            // handler wiring from InitializeEnterKeyViewModel stays on the replaced instance, so
            // key changes and links here reach no handler. A later ShowEnterKey shows this
            // read-only instance.
            ContainerViewModel.EnterKeyViewModel = _packViewModelsFactory.CreateEnterKeyViewModel();
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += s => CloseEnterKey();
            ContainerViewModel.EnterKeyViewModel.Key = key;
            ContainerViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            // The key already equals the result's key, so ApplyKeyValidationResult only sets the
            // result. That marks the key as valid, not activated elsewhere and not expired.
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

        public void ShowDiscountOffer()
        {
            EnsureInitialized();
            ContainerViewModel.SwitchTo(ContainerViewModel.DiscountOfferViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowSuccessDialog()
        {
            EnsureInitialized();
            // The notice comes from the dialog shower. The container is neither switched nor
            // closed.
            _notifyDialogShower.Show();
        }

        private void EnsureInitialized()
        {
            if (!_isInitialized)
            {
                throw new InvalidOperationException("Not initialized");
            }
        }

        /// <summary>
        /// The first Show after initialization or after a close navigates. Later Shows only change
        /// the container's child.
        /// </summary>
        private void EnsureContainerViewVisible()
        {
            if (!_containerViewVisible)
            {
                _containerViewVisible = true;
                _navigator.NavigateTo(ContainerViewModel);
            }
        }
    }
}
