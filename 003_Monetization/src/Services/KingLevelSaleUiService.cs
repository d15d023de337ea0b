/*
 * Drives one purchase window that holds two switchable panels, an offer and a key-entry form,
 * inside one container view model. InitializeViewModels must run once before the Apply, Show and
 * Close methods, which otherwise throw InvalidOperationException. It builds the container and both
 * panels through the factory and forwards their button and property events to the supplied result
 * handlers. The Show methods pick a panel with SwitchTo, then open the window through the
 * navigator only if it is not already marked visible. CloseEnterKey and the container's close
 * event clear that mark, and key validation results flow back in through ApplyKeyValidationResult.
 */
using System;
using Common;
using Common.Commands;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.Payments;
using Monetization.Resources;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
   public class KingLevelSaleUiService: IKingLevelSaleUiService
   {
      #region fields

      private readonly IKingLevelSaleViewModelsFactory _kingLevelPackViewModelsFactory;
      private readonly INavigator                      _navigator;
      private readonly INotifyDialogShower             _notifyDialogShower;

      /// <summary>
      /// Tracks whether the container has been handed to the navigator, so repeated Show calls do
      /// not navigate to it twice; CloseEnterKey and the container's close event reset it.
      /// </summary>
      private bool _containerViewVisible;
      /// <summary>
      /// Set once by InitializeViewModels and never cleared, so a second initialization throws and
      /// later calls can rely on ContainerViewModel and both panels existing.
      /// </summary>
      private bool _isInitialized;

      #endregion

      #region constructor

      public KingLevelSaleUiService(IKingLevelSaleViewModelsFactory kingLevelPackViewModelsFactory,
         INavigator navigator, 
         INotifyDialogShower notifyDialogShower)
      {
         _kingLevelPackViewModelsFactory = kingLevelPackViewModelsFactory;
         _navigator                      = navigator;
         _notifyDialogShower             = notifyDialogShower;
      }

      #endregion

      #region initialization methods

      /// <summary>
      /// Null until InitializeViewModels runs; afterwards the same container is kept, though
      /// ShowEnterKeyInstalled may replace its EnterKeyViewModel.
      /// </summary>
      public IKingLevelStateViewModel ContainerViewModel { get; private set; }

      public void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
      {
         // The flag is set before the view models are built, so if building throws, a retry still
         // fails with "Already initialized".
         if(_isInitialized)
            throw new InvalidOperationException("Already initialized");
         _isInitialized = true;

         // The container must exist first because the two Initialize helpers assign the panels
         // onto it.
         ContainerViewModel = _kingLevelPackViewModelsFactory.CreatePackContainerViewModel();

         InitializeOfferViewModel(offerHandler);
         InitializeEnterKeyViewModel(enterKeyHandler);

         // Delegate subscribers run in subscription order, so the offer handler's HandleClose runs
         // before the visibility flag is cleared; neither of them calls the navigator here.
         ContainerViewModel.OnCloseClicked += offerHandler.HandleClose;
         ContainerViewModel.OnCloseClicked += () => _containerViewVisible = false;
      }

      /// <summary>
      /// Pushes a validation result into the current key-entry panel. An equal key is not
      /// reassigned, because reassigning it could raise a Key change that
      /// InitializeEnterKeyViewModel forwards to HandleKeyChanged.
      /// </summary>
      public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
      {
         EnsureInitialized();

         IEnterKeyViewModel enterKeyModel = ContainerViewModel.EnterKeyViewModel;
         if(!enterKeyModel.Key.Equals(keyValidationResult.Key))
            enterKeyModel.Key = keyValidationResult.Key;
         enterKeyModel.KeyValidationResult = keyValidationResult;
      }

      #endregion

      #region navigation methods

      /// <summary>
      /// Closes the whole container view, not just the key panel, and clears the flag so the next
      /// Show call navigates to it again.
      /// </summary>
      public void CloseEnterKey()
      {
         EnsureInitialized();

         _navigator.CloseByInstance(ContainerViewModel);
         _containerViewVisible = false;
      }

      public void ShowEnterKey()
      {
         EnsureInitialized();

         ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
         EnsureContainerViewVisible();
      }

      /// <summary>
      /// Replaces the key-entry panel with a fresh, read-only one that shows an already installed
      /// key. The new instance gets only an accept handler that closes the window. The handlers
      /// wired in InitializeEnterKeyViewModel stay on the old instance, so key changes and link
      /// clicks on this panel reach no result handler.
      /// </summary>
      public void ShowEnterKeyInstalled(string key)
      {
         EnsureInitialized();

         ContainerViewModel.EnterKeyViewModel                      = _kingLevelPackViewModelsFactory.CreateEnterKeyViewModel();
         ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += s => CloseEnterKey();
         // Setting the key first means ApplyKeyValidationResult finds it equal and only stores the
         // result.
         ContainerViewModel.EnterKeyViewModel.Key                  = key;
         ContainerViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = true;

         
         // A success-only result (no error, not blocked, not hand-entered) makes the panel show
         // the installed state.
         this.ApplyKeyValidationResult(new KeyValidationResult(hasSuccess: true, hasError: false, key:key, isInitialKeyInvalid: false, isHandEnterKey: false, isBlocked: false));

         // SwitchTo accepts the new instance because GetContentViewModels reads the container's
         // current EnterKeyViewModel property.
         ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
         EnsureContainerViewVisible();
      }


      public void ShowOffer()
      {
         EnsureInitialized();

         ContainerViewModel.SwitchTo(ContainerViewModel.OfferViewModel);
         EnsureContainerViewVisible();
      }

      #endregion

      #region public method 

      /// <summary>
      /// Only the notify dialog is shown; the container's panel and visibility flag are left as
      /// they are.
      /// </summary>
      public void ShowSuccessDialog()
      {
         EnsureInitialized();
         _notifyDialogShower.Show();
      }

      #endregion

      #region private methods - initialization

      private void EnsureInitialized()
      {
         if(!_isInitialized)
            throw new InvalidOperationException("Not initialized");
      }

      /// <summary>
      /// Called from InitializeViewModels after the container exists; the offer panel's three
      /// buttons go straight to the matching handler methods.
      /// </summary>
      private void InitializeOfferViewModel(IOfferResultHandler offerHandler)
      {
         ContainerViewModel.OfferViewModel                          = _kingLevelPackViewModelsFactory.CreateOfferViewModel();
         ContainerViewModel.OfferViewModel.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
         ContainerViewModel.OfferViewModel.OnPayPalButtonClicked         += offerHandler.HandlePayWithPayPal;
         ContainerViewModel.OfferViewModel.OnFastSpringButtonClicked     += offerHandler.HandlePayWithFastSpring;
      }

      private void InitializeEnterKeyViewModel(IEnterKeyResultHandler enterKeyHandler)
      {
         ContainerViewModel.EnterKeyViewModel                      = _kingLevelPackViewModelsFactory.CreateEnterKeyViewModel();
         ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += enterKeyHandler.HandleEnteredKeyAccept;
         // Only Key changes are forwarded, and other property notifications are ignored. The
         // lambda reads ContainerViewModel.EnterKeyViewModel when the event fires, not the sender.
         ContainerViewModel.EnterKeyViewModel.PropertyChanged += (o, args) =>
         {
            if(args.PropertyName == nameof(ContainerViewModel.EnterKeyViewModel.Key))
               enterKeyHandler.HandleKeyChanged(ContainerViewModel.EnterKeyViewModel.Key);
         };

         ContainerViewModel.EnterKeyViewModel.OnGetKeyLinkClicked += (o, args) => enterKeyHandler.HandleGetKeyLink();
         // These lambdas also read the key from the container's current panel at the time the
         // event fires, not when they are subscribed.
         ContainerViewModel.EnterKeyViewModel.OnReactivateKeyClicked += (o, args) => enterKeyHandler.HandleReactivateKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
         ContainerViewModel.EnterKeyViewModel.OnEnterKeyButtonClicked += (o, args) => enterKeyHandler.HandleEnteredKeyAccept(ContainerViewModel.EnterKeyViewModel.Key);
         ContainerViewModel.EnterKeyViewModel.OnGetFreeKeyClicked     += (o, args) => enterKeyHandler.HandleGetFreeKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
      }

      #endregion

      #region private methods - navigation

      /// <summary>
      /// Navigates only on the change from hidden to visible. For example, ShowOffer followed by
      /// ShowEnterKey navigates once, and the second call only switches panels.
      /// </summary>
      private void EnsureContainerViewVisible()
      {
         if(!_containerViewVisible)
         {
            _containerViewVisible = true;
            _navigator.NavigateTo(ContainerViewModel);
         }
      }

      #endregion
   }
}
