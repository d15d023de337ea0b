/*
 * Presents a super sale pack offer. Prices come from SuperSalePacksSetModel with the
 * IOfferCurrencyProvider sign in front, and button texts come from the super sale provider. The
 * corner image path is chosen by the culture's language. The payment button variant is read once
 * from the registry. The three commands raise events, and the payment ones carry the constructor's
 * offer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model.SELVIRO;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Toggling;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Monetization.ViewModels
{
	public class SuperSaleOfferViewModel : ViewModelBase, ISingleOfferViewModel
	{
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly SuperSalePacksSetModel _superSalePackSetModel;
		private readonly CultureInfo _cultureInfo;
		private readonly SuperSaleFormsTextProvider _packFormsTextProvider;
		private bool _isVisible;
		private string _cornerImagePath;

		public SuperSaleOfferViewModel(IOffer offer,
			IAvailableExperimentsRegistry availableExperiments,
			IOfferCurrencyProvider offerCurrencyProvider,
			SuperSalePacksSetModel superSalePackSetModel,
			CultureInfo cultureInfo,
			SuperSaleFormsTextProvider packFormsTextProvider)
		{
			// The list must be filled before LocalizedCornerImage reads it at the end of the
			// constructor.
			_cornerLanguages = new List<string>
			{
				"pt", "de", "es", "fr", "it", "ja", "ru"
			};

			_offerCurrencyProvider = offerCurrencyProvider;

			_superSalePackSetModel = superSalePackSetModel;
			_cultureInfo = cultureInfo;
			_packFormsTextProvider = packFormsTextProvider;
			Offer = offer;
			// When the registry has no such experiment, Enabled is used. Get is called twice, and
			// both calls must return the same entry.
			SinglePaymentButtonExperimentVariant = (availableExperiments.Get<SinglePaymentButtonExperiment, SinglePaymentButtonExperimentVariants>(null) != null)
				? availableExperiments.Get<SinglePaymentButtonExperiment, SinglePaymentButtonExperimentVariants>(null).Variant
				: SinglePaymentButtonExperimentVariants.Enabled;

			CornerImagePath = LocalizedCornerImage();
		}

		private readonly List<string> _cornerLanguages;
		public SinglePaymentButtonExperimentVariants SinglePaymentButtonExperimentVariant { get; }
		/// <summary>
		/// This and the two prices are read from the model on each access. They follow later model
		/// changes but raise no change notice of their own.
		/// </summary>
		public SuperSalePacksSet PacksSet => _superSalePackSetModel.SuperSalePacksSet;

		public string CornerImagePath
		{
			get
			{
				return _cornerImagePath;
			}
			set
			{
				_cornerImagePath = value;
				OnPropertyChanged(nameof(CornerImagePath));
			}
		}

		/// <summary>
		/// Matches on the two-letter ISO language name. A German culture gives "de", which is
		/// listed, so the path is "/Resources/ic_cornerDE.png". English gives "en", which is not
		/// listed, so the default path is used.
		/// </summary>
		private string LocalizedCornerImage()
		{
			var localLanguage = _cultureInfo.TwoLetterISOLanguageName;
			var defaultUrl = "/Resources/ic_corner.png";
			return _cornerLanguages.Contains(localLanguage)
				? $"/Resources/ic_corner{localLanguage.ToUpper()}.png"
				: defaultUrl;
		}

		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				_isVisible = value;
				OnPropertyChanged(nameof(IsVisible));
			}
		}

		/// <summary>
		/// The sign and value are joined with no space, and the value is formatted by the current
		/// culture. A "$" sign and 9.99 give "$9.99" where the decimal mark is a dot.
		/// </summary>
		public string Price => $"{_offerCurrencyProvider.GetCurrency().ToCurrencySign()}{_superSalePackSetModel.Price}";
		public string DiscountPrice => $"{_offerCurrencyProvider.GetCurrency().ToCurrencySign()}{_superSalePackSetModel.DiscountPrice}";

		public ICommand PayPalCommand => new DelegateCommand(PayPalCommandExecute);

		public ICommand FastSpringCommand => new DelegateCommand(FastSpringCommandExecute);

		public ICommand AlreadyHaveKeyCommand => new DelegateCommand(AlreadyHaveKeyCommandExecute);

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;

		public IOffer Offer { get; }
		public string PayPalButtonText => _packFormsTextProvider.PayPalButtonText;
		public string FastspringButtonText => _packFormsTextProvider.FastspringButtonText;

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
