/*
 * Holds two discount offer view models. AlwaysInvisibleDiscountOfferViewModel reports IsVisible as
 * false and never sets its commands, offer or events. DiscountOfferViewModel copies its texts from
 * two providers at construction and reads the single payment button experiment variant. Its
 * PayPal, FastSpring and already-have-key commands become events, and the payment ones carry its
 * offer.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Toggling;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Monetization.ViewModels
{
	public class AlwaysInvisibleDiscountOfferViewModel : ViewModelBase, IDiscountOfferViewModel
	{
		/// <summary>
		/// The empty setter accepts an assignment without any effect, so the view stays hidden.
		/// </summary>
		public bool IsVisible { get => false; set { } }

		/// <summary>
		/// These commands and Offer are never assigned, so they read as null.
		/// </summary>
		public ICommand PayPalCommand { get; }

		public ICommand FastSpringCommand { get;  }

		public ICommand AlreadyHaveKeyCommand { get; }

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;

		public IOffer Offer { get; }
	}

	public class DiscountOfferViewModel : ViewModelBase, IDiscountOfferViewModel
	{
		private bool _isVisible;

		public DiscountOfferViewModel(IOffer offer,
			IDiscountOfferTextProvider giraffeOfferTextProvider,
			IPackFormsTextProvider packFormsTextProvider,
			IAvailableExperimentsRegistry availableExperiments)
		{
			Offer = offer;
			// The texts are read once here, so later changes in the providers do not reach these
			// properties.
			PackName = giraffeOfferTextProvider.PackName;
			PackOffer = giraffeOfferTextProvider.PackOffer;
			OfferText = giraffeOfferTextProvider.OfferText;

			PayPalButtonText = packFormsTextProvider.PayPalButtonText;
			FastspringButtonText = packFormsTextProvider.FastspringButtonText;

			// Falls back to Enabled when the registry has no entry for the experiment; both Get
			// calls must agree.
			SinglePaymentButtonExperimentVariant = (availableExperiments.Get<SinglePaymentButtonExperiment,SinglePaymentButtonExperimentVariants>(null) != null) 
				? availableExperiments.Get<SinglePaymentButtonExperiment,SinglePaymentButtonExperimentVariants>(null).Variant
				: SinglePaymentButtonExperimentVariants.Enabled;
		}

		public SinglePaymentButtonExperimentVariants SinglePaymentButtonExperimentVariant { get; }

		/// <summary>
		/// Raises a change notice on every assignment, even when the value is the same.
		/// </summary>
		public bool IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(nameof(IsVisible)); } }

		/// <summary>
		/// Each button raises its event with the Offer given to the constructor. With no
		/// subscriber, a click does nothing.
		/// </summary>
		public ICommand PayPalCommand => new DelegateCommand(PayPalCommandExecute);

		public ICommand FastSpringCommand => new DelegateCommand(FastSpringCommandExecute);

		public ICommand AlreadyHaveKeyCommand => new DelegateCommand(AlreadyHaveKeyCommandExecute);

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;
		public string PackName { get; }
		public string PackOffer { get; }
		public string OfferText { get; }

		public string PayPalButtonText { get; }

		public string FastspringButtonText { get; }

		public IOffer Offer { get; }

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
