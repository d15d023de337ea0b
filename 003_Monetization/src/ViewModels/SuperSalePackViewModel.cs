/*
 * Switches a super sale dialog between its offer and enter-key content. Title comes from the super
 * sale provider's purchase header and is re-announced after each switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class SuperSalePackViewModel : ViewModelBase, ISuperSalePackStateViewModel
	{
		public event Action OnCloseClicked;
		public string Title => _textProvider.PurchaseHeader;

		public ISingleOfferViewModel OfferViewModel { get; set; }

		public IEnterKeyViewModel EnterKeyViewModel { get; set; }

		public ICommand CloseCommand => new DelegateCommand(() => OnCloseClicked?.Invoke());

		public SuperSalePackViewModel(SuperSaleFormsTextProvider packFormsTextProvider)
		{
			_textProvider = packFormsTextProvider;
		}

		private IEnumerable<IViewModelWithVisibility> GetContentViewModels()
		{
			return new IViewModelWithVisibility[] {  OfferViewModel, EnterKeyViewModel };
		}

		public void SwitchTo(IViewModelWithVisibility viewModel)
		{
			var currentContentViewModels = GetContentViewModels().ToArray();

			// The target must be one of the two current content view models. Otherwise
			// ArgumentException is thrown before anything is hidden.
			if (currentContentViewModels.Contains(viewModel) == false)
			{
				throw new ArgumentException("This view model does not contain view model to switch");
			}

			HideViewModels(currentContentViewModels);
			viewModel.IsVisible = true;
			OnPropertyChanged(nameof(Title));
		}

		private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
		{
			foreach (var model in viewModels)
			{
				// Null slots are skipped, which allows a switch before both content view models
				// are assigned.
				if (model != null)
				{
					model.IsVisible = false;
				}
			}
		}

		private readonly SuperSaleFormsTextProvider _textProvider;
	}
}
