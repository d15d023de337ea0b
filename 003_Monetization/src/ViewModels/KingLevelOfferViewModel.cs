/*
 * Presents the king level pack offer. Its header, three subheader parts, feature list and button
 * texts are copied from a text provider at construction. The single payment button variant is read
 * from the experiment registry. The PayPal, FastSpring and already-have-key commands each raise an
 * event, and the payment ones carry the constructor's offer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Services.TextProviders.KingLevel;
using Toggling;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Monetization.ViewModels
{
	public class KingLevelOfferViewModel : ViewModelBase, ISingleOfferViewModel
	{
		private bool _isVisible;

		/// <summary>
		/// Raises a change notice on every assignment, even when the value is the same.
		/// </summary>
		public bool IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(nameof(IsVisible)); } }

		/// <summary>
		/// Each read creates a new DelegateCommand. With no subscriber to the matching event, a
		/// click has no effect.
		/// </summary>
		public ICommand PayPalCommand => new DelegateCommand(PayPalCommandExecute);

		public ICommand FastSpringCommand => new DelegateCommand(FastSpringCommandExecute);

		public ICommand AlreadyHaveKeyCommand => new DelegateCommand(AlreadyHaveKeyCommandExecute);
		public SinglePaymentButtonExperimentVariants SinglePaymentButtonExperimentVariant { get; }

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;

		public string PayPalButtonText { get; }

		public string FastspringButtonText { get; }

		public string KingPackHeader { get; }

		public string KingPackSubheaderPart1 { get; }

		public string KingPackSubheaderPart2 { get; }

		public string KingPackSubheaderPart3 { get; }

		public List<string> KingPackFeatures { get; }

		public IOffer Offer { get; }

		public KingLevelOfferViewModel(IOffer offer,
			IKingLevelFormTextProvider packFormsTextProvider,
			IAvailableExperimentsRegistry availableExperiments)
		{
			Offer = offer;
			PayPalButtonText = packFormsTextProvider.PayPalButtonText;
			FastspringButtonText = packFormsTextProvider.FastspringButtonText;
			KingPackHeader = packFormsTextProvider.KingPackHeader;
			KingPackSubheaderPart1 = packFormsTextProvider.KingPackSubheaderPart1;
			KingPackSubheaderPart2 = packFormsTextProvider.KingPackSubheaderPart2;
			KingPackSubheaderPart3 = packFormsTextProvider.KingPackSubheaderPart3;
			// All texts are read once here, so later provider changes are not picked up.
			KingPackFeatures = packFormsTextProvider.KingPackFeatures;

			// Enabled is the variant used when the experiment is absent from the registry; the
			// registry is queried twice.
			SinglePaymentButtonExperimentVariant = (availableExperiments.Get<SinglePaymentButtonExperiment,SinglePaymentButtonExperimentVariants>(null) != null) 
				? availableExperiments.Get<SinglePaymentButtonExperiment,SinglePaymentButtonExperimentVariants>(null).Variant
				: SinglePaymentButtonExperimentVariants.Enabled;
		}

		private void PayPalCommandExecute()
		{
			OnPayPalButtonClicked?.Invoke(Offer);
		}

		private void FastSpringCommandExecute()
		{
			OnFastSpringButtonClicked?.Invoke(Offer);
		}

		private void AlreadyHaveKeyCommandExecute()
		{
			OnAlreadyHaveKeyButtonClicked?.Invoke();
		}

	}
}
