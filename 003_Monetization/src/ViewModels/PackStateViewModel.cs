using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	/// <summary>
	/// Holds the offer, discount offer and key-entry panels and shows exactly one of them at a
	/// time. The giraffe shows with the discount offer.
	/// </summary>
	public class PackStateViewModel : ViewModelBase, IPackStateViewModel
	{
		public event Action OnCloseClicked;
		public string Title => _textProvider.PurchaseHeader;

		public IOfferViewModel OfferViewModel { get; set; }

		public IDiscountOfferViewModel DiscountOfferViewModel { get; set; }

		public IEnterKeyViewModel EnterKeyViewModel { get; set; }

		public ICommand CloseCommand => new DelegateCommand(() => OnCloseClicked?.Invoke());

		public bool IsAnimalVisible => DiscountOfferViewModel != null && DiscountOfferViewModel.IsVisible;

		public PackStateViewModel(IPackFormsTextProvider packFormsTextProvider)
		{
			_textProvider = packFormsTextProvider;
		}

		private IEnumerable<IViewModelWithVisibility> GetContentViewModels()
		{
			return new IViewModelWithVisibility[] { OfferViewModel, DiscountOfferViewModel, EnterKeyViewModel };
		}

		/// <summary>
		/// The argument must be one of the three panels; anything else throws ArgumentException.
		/// </summary>
		public void SwitchTo(IViewModelWithVisibility viewModel)
		{
			var currentContentViewModels = GetContentViewModels().ToArray();

			if (currentContentViewModels.Contains(viewModel) == false)
			{
				throw new ArgumentException("This view model does not contain view model to switch");
			}

			HideViewModels(currentContentViewModels);
			viewModel.IsVisible = true;
			OnPropertyChanged(nameof(Title));
			OnPropertyChanged(nameof(IsAnimalVisible));
		}

		private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
		{
			foreach (var model in viewModels)
			{
				if (model != null)
				{
					model.IsVisible = false;
				}
			}
		}

		private readonly IPackFormsTextProvider _textProvider;
	}
}
