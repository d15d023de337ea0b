/*
 * Backs a popup about a video duration limit: GetPackCommand raises AcceptOfferPressed and
 * CloseCommand raises ClosePressed. Its text provider can only be set in the constructor.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class VideoDurationConstraintPopupViewModel : ViewModelBase, IBarrierViewModel
	{
		public event Action AcceptOfferPressed;
		public event Action ClosePressed;

		public IVideoDurationConstraintTextProvider TextProvider { get; }

		public VideoDurationConstraintPopupViewModel(IVideoDurationConstraintTextProvider textProvider)
		{
			TextProvider = textProvider;
		}

		public ICommand GetPackCommand => new DelegateCommand(() => AcceptOfferPressed?.Invoke());
		public ICommand CloseCommand => new DelegateCommand(() => ClosePressed?.Invoke());
	}
}
