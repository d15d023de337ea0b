/*
 * Holds the purchase window's two content panels and shows one at a time: SwitchTo hides every
 * assigned panel, then makes the chosen one visible. The title comes from the pack text provider,
 * and the close command only raises OnCloseClicked for subscribers to act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.ViewModels;

namespace Monetization.Services
{
   public class KingLevelStateViewModel : ViewModelBase, IKingLevelStateViewModel
   {
      #region fields

      private readonly IPackFormsTextProvider _textProvider;

      #endregion

      #region constructor

      public KingLevelStateViewModel(IPackFormsTextProvider packFormsTextProvider)
      {
         _textProvider = packFormsTextProvider;
      }

      #endregion

      public event Action OnCloseClicked;

      #region properties

      public string                 Title            => _textProvider.PurchaseHeader;
      public IKingLevelOfferViewModel OfferViewModel   { get; set; }
      public IEnterKeyViewModel     EnterKeyViewModel { get; set; }

      #endregion

      #region commands

      /// <summary>
      /// A new command is created on each read; invoking it does nothing when OnCloseClicked has no
      /// subscribers.
      /// </summary>
      public ICommand CloseCommand => new DelegateCommand(() => OnCloseClicked?.Invoke());

      #endregion

      #region public methods

      public void SwitchTo(IViewModelWithVisibility viewModel)
      {
         var contentViewModels = GetContentViewModels().ToArray();
         // The target must be one of the panels currently assigned to OfferViewModel or
         // EnterKeyViewModel, compared with Equals.
         if(!contentViewModels.Contains(viewModel))
            throw new ArgumentException("This view model does not contain view model to switch");

         HideViewModels(contentViewModels);
         viewModel.IsVisible = true;

         // Title is raised after every switch so that bindings read it again.
         OnPropertyChanged(nameof(Title));
      }

      private IEnumerable<IViewModelWithVisibility> GetContentViewModels()
      {
         return new IViewModelWithVisibility[] { OfferViewModel, EnterKeyViewModel };
      }

      #endregion

      #region private methods

      private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
      {
         // Panels not yet assigned are skipped, since GetContentViewModels returns both slots even
         // when one is null.
         foreach(var viewModel in viewModels)
            if(viewModel != null)
               viewModel.IsVisible = false;
      }

      #endregion
   }
}
