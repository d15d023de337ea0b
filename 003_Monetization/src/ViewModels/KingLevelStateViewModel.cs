/*
 * Switches a king level dialog between its offer and enter-key content. SwitchTo hides both
 * content view models, shows the chosen one, then re-announces Title, which comes from the
 * provider's purchase header. CloseCommand only raises OnCloseClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders.KingLevel;

namespace Monetization.ViewModels
{
	public class KingLevelStateViewModel : ViewModelBase, IKingLevelStateViewModel
	{
		public event Action OnCloseClicked;
		public string Title => _textProvider.PurchaseHeader;

		public ISingleOfferViewModel OfferViewModel { get; set; }

		public IEnterKeyViewModel EnterKeyViewModel { get; set; }

		public ICommand CloseCommand => new DelegateCommand(() => OnCloseClicked?.Invoke());

		public KingLevelStateViewModel(IKingLevelFormTextProvider packFormsTextProvider)
		{
			_textProvider = packFormsTextProvider;
		}

		private IEnumerable<IViewModelWithVisibility> GetContentViewModels()
		{
			return new IViewModelWithVisibility[] { OfferViewModel, EnterKeyViewModel };
		}

		public void SwitchTo(IViewModelWithVisibility viewModel)
		{
			var currentContentViewModels = GetContentViewModels().ToArray();

			// Only the currently assigned OfferViewModel or EnterKeyViewModel is accepted.
			// Anything else, including one that has since been replaced, throws ArgumentException
			// before any visibility changes.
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
				// An unset slot is skipped, so a switch works while one of the two properties is
				// still null.
				if (model != null)
				{
					model.IsVisible = false;
				}
			}
		}

		private readonly IKingLevelFormTextProvider _textProvider;
	}
}
