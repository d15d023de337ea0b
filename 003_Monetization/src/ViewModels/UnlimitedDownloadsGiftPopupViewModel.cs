/*
 * Backs a gift popup. It exposes the gift text provider for binding and turns ContinueCommand into
 * the ContinuePressed event, which does nothing without a subscriber.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class UnlimitedDownloadsGiftPopupViewModel : ViewModelBase, IGiftViewModel
	{
		public event Action ContinuePressed;

		public IGiftTextProvider TextProvider { get; set; }

		public UnlimitedDownloadsGiftPopupViewModel(IGiftTextProvider textProvider)
		{
			TextProvider = textProvider;
		}

		public ICommand ContinueCommand => new DelegateCommand(() => ContinuePressed?.Invoke());
	}
}
