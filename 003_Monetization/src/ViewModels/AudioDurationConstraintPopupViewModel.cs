/*
 * Exposes a text provider and two commands for a popup about an audio duration limit.
 * GetPackCommand raises AcceptOfferPressed and CloseCommand raises ClosePressed; with no
 * subscriber, either command does nothing.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class AudioDurationConstraintPopupViewModel : ViewModelBase, IBarrierViewModel
	{
		public event Action AcceptOfferPressed;
		public event Action ClosePressed;

		public IAudioDurationConstraintTextProvider TextProvider { get; set; }

		public AudioDurationConstraintPopupViewModel(IAudioDurationConstraintTextProvider textProvider)
		{
			TextProvider = textProvider;
		}

		public ICommand GetPackCommand => new DelegateCommand(() => AcceptOfferPressed?.Invoke());
		public ICommand CloseCommand => new DelegateCommand(() => ClosePressed?.Invoke());
	}
}
