using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	/// <summary>
	/// Offer panel with several offers; the payment buttons pay for the offer whose type is
	/// selected. Unlimited is selected until the user picks another price.
	/// </summary>
	public class OfferViewModel : ViewModelBase, IOfferViewModel
	{
		private bool _isVisible;
		private OfferType _selectedOfferType = OfferType.Unlimited;

		public OfferViewModel(IEnumerable<IOffer> offers,
			IPackFormsTextProvider formsTextProvider,
			IPackFeaturesTextProvider featuresTextProvider,
			OfferPricesViewType pricesViewType)
		{
			Offers = offers.ToArray();
			PricesViewType = pricesViewType;

			Header = formsTextProvider.PurchaseBodyTopText;
			PriceBarDescription = formsTextProvider.PurchaseBodyBottom;
			PayPalButtonText = formsTextProvider.PayPalButtonText;
			FastspringButtonText = formsTextProvider.FastspringButtonText;
			PackFeatures = featuresTextProvider.PackFeatures;
			ExtraFeaturesTitle = featuresTextProvider.ExtraFeaturesTitle;
		}

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;

		public IEnumerable<IOffer> Offers { get; }

		public OfferPricesViewType PricesViewType { get; }

		public string Header { get; }
		public string PriceBarDescription { get; }
		public string PayPalButtonText { get; }
		public string FastspringButtonText { get; }
		public string ExtraFeaturesTitle { get; }

		public OfferType SelectedOfferType
		{
			get { return _selectedOfferType; }
			set
			{
				_selectedOfferType = value;
				OnPropertyChanged(nameof(SelectedOfferType));
			}
		}

		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				_isVisible = value;
				OnPropertyChanged(nameof(IsVisible));
			}
		}

		/// <summary>
		/// A null or empty list hides the features section.
		/// </summary>
		public bool IsPackFeaturesVisible => PackFeatures != null && PackFeatures.Count > 0;

		public List<string> PackFeatures { get; }

		public ICommand PayPalCommand => new DelegateCommand(() => OnPayPalButtonClicked?.Invoke(SelectedOffer));
		public ICommand FastSpringCommand => new DelegateCommand(() => OnFastSpringButtonClicked?.Invoke(SelectedOffer));
		public ICommand AlreadyHaveKeyCommand => new DelegateCommand(() => OnAlreadyHaveKeyButtonClicked?.Invoke());

		/// <summary>
		/// The premium factories tag their lifetime offer Subscription: when no offer has the
		/// selected type, the last offer, the lifetime one, is paid.
		/// </summary>
		private IOffer SelectedOffer => Offers.FirstOrDefault(offer => offer.Type == SelectedOfferType) ?? Offers.Last();
	}
}
