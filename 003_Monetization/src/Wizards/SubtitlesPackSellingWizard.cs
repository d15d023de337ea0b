/*
 * Runs a sales wizard for the subtitles pack by passing user actions from the UI into a state
 * machine and reacting to the events the state machine raises. The pack sale UI service calls back
 * into this class through its handler interfaces, and each handler fires a trigger. The state
 * machine then raises events such as OfferShow or UrlPayPalOpening, and their handlers show
 * dialogs, start payments, check or activate keys and send analytics. Start must be called to
 * begin: an installed pack goes straight to the installed-key view, and otherwise the offer is
 * shown. One session Guid tags the wizard-show and discount-form analytics events of an instance,
 * and Completed is raised when the state machine completes.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Features;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.TextProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Resources;
using Toggling.Experiments;

namespace Monetization.Wizards
{
	/// <summary>
	/// Implements the result-handler interfaces itself, so the constructor can wire the UI
	/// service's view models straight back to this instance.
	/// </summary>
	public class SubtitlesPackSellingWizard : ISubtitlesPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
	{
		#region Fields

		private readonly IPack _subtitlesPack;
		private readonly ILicenseChecker _licenseChecker;
		private readonly ISubtitlesPackStateMachine _stateMachine;
		private readonly IPackSaleUiService _packSaleUiService;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly Toggling.Experiments.IAvailableExperimentsRegistry _availableExperiments;
		private readonly IReactivateKeyService _reactivateKeyService;
		/// <summary>
		/// Decides whether the discount offer is shown at all; when it does not apply, the discount
		/// step is closed instead.
		/// </summary>
		private readonly IBusinessFeature _giraffeDisplayCondition;

		/// <summary>
		/// Exposes the UI service through its spy interface. The cast throws InvalidCastException
		/// if the injected service does not implement IPackSaleUiServiceSpy, and
		/// SendShowDiscountOfferEvent relies on this property to read the discount price.
		/// </summary>
		public IPackSaleUiServiceSpy PackSaleUiService
		{
			get { return (IPackSaleUiServiceSpy)_packSaleUiService; }
		}

		private readonly SubtitlesPackPurchaseFormSource _purchaseFormSource;
		/// <summary>
		/// Created once per wizard instance, so the show-form events of one run carry the same id.
		/// </summary>
		private readonly Guid _wizardSessionId = Guid.NewGuid();

		#endregion


		#region Constructors
		
		public SubtitlesPackSellingWizard(
			IPack subtitlesPack,
			ILicenseChecker licenseChecker,
			ISubtitlesPackStateMachine stateMachine,
			IPackSaleUiService packSaleUiService,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IAvailableExperimentsRegistry availableExperiments,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition,
			SubtitlesPackPurchaseFormSource purchaseFormSource)
		{
			_subtitlesPack = subtitlesPack;
			_licenseChecker = licenseChecker;
			_stateMachine = stateMachine;
			_packSaleUiService = packSaleUiService;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_availableExperiments = availableExperiments;

			// Passes this instance as both result handlers, so the offer and enter-key view models
			// report user choices to the handler methods below.
			_packSaleUiService.InitializeViewModels(this, this);

			// The state machine announces each step it enters through these events, and the
			// handlers turn them into UI calls, payments and analytics.
			_stateMachine.OfferShow += ShowOffer;
			_stateMachine.DiscountOfferShow += ShowDiscountOffer;

			_stateMachine.EnterKeyShow += KeyEnter;

			_stateMachine.UrlPayPalOpening += UrlPayPalOpening;
			_stateMachine.UrlFastspringOpening += UrlFastspringOpening;

			_stateMachine.EnterKeyTyping += KeyEnterTyping;
			_stateMachine.EnterKeyAccept += KeyEnterAccept;

			_stateMachine.SuccessDialog += ShowSuccessDialog;

			_stateMachine.EnterKeyInstalled += EnterKeyInstalled;

			// Forwards completion to this wizard's own Completed event. The local copy keeps a
			// subscriber that detaches between the null check and the call from causing a
			// NullReferenceException.
			_stateMachine.Completed += () =>
			{
				var completed = Completed;
				if (completed != null)
				{
					completed();
				}
			};
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_purchaseFormSource = purchaseFormSource;
		}
		
		#endregion


		#region ISubtitlesPackSellingWizard implementation

		public SubtitlesPackSellingState State
		{
			get { return _stateMachine.CurrentState; }
		}
		
		#endregion


		#region Event handling

		/// <summary>
		/// Analytics are sent before the offer dialog is shown.
		/// </summary>
		private void ShowOffer(object sender, EventArgs e)
		{
			SendShowOfferEvent();

			_packSaleUiService.ShowOffer();
		}

		private void ShowDiscountOffer(object sender, EventArgs e)
		{
			// When the discount condition does not hold, the wizard fires CloseClicked as if the
			// user had closed the discount offer. No discount dialog is shown and no discount
			// analytics are sent.
			if (_giraffeDisplayCondition.IsApplicable())
			{
				SendShowDiscountOfferEvent();
				_packSaleUiService.ShowDiscountOffer();
			}
			else
			{
				HandleClose();
			}
		}

		private void KeyEnter(object sender, EventArgs e)
		{
			_packSaleUiService.ShowEnterKey();
		}

		private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// Each payment attempt gets a new Guid.
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			_payPalPaymentSystem.Pay(paymentInfo);
			// Analytics run before UrlOpened is fired because they check State to tell a discount
			// purchase (OpenPayPalUrlFromDiscount) from a regular one. They must see the state as
			// it is before that trigger.
			SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.UrlOpened);
		}

		private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			// The in-app FastSpring system takes the payment when the compatibility checker allows
			// it; otherwise the regular FastSpring system does.
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystem.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystem.Pay(paymentInfo);
			}
			SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.UrlOpened);
		}

		private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
		{
			// Every key edit is checked, and one result feeds both the reactivate-key service and
			// the UI's validation display.
			var result = _licenseChecker.CheckKey(e.Key, true);

			_reactivateKeyService.HandleKeyValidationResult(result);

			_packSaleUiService.ApplyKeyValidationResult(result);
		}

		private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
		{
			// The pack is activated before SuccessDialogShow is fired, so the success dialog
			// follows the activation. The statistics sender is optional and is skipped when it is
			// null.
			_subtitlesPack.Activate(e.Key);

			if (_keyActivationStatisticsSender != null)
			{
				_keyActivationStatisticsSender.SendKeyActivation(e.Key);
			}

			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.SuccessDialogShow);

			// The enter-key dialog is closed only after the success trigger has been fired.
			_packSaleUiService.CloseEnterKey();
		}

		private void ShowSuccessDialog(object sender, EventArgs e)
		{
			_packSaleUiService.ShowSuccessDialog();
		}

		private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
		{
			_packSaleUiService.ShowEnterKeyInstalled(e.Key);
		}

		#endregion


		#region IResultHandler implementation

		public event Action Completed;

		#endregion


		#region IOfferResultHandler implementation

		/// <summary>
		/// Also called from ShowDiscountOffer when the discount condition does not apply.
		/// </summary>
		public void HandleClose()
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.CloseClicked);
		}

		public void HandleAlreadyHaveKey()
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
		}

		/// <summary>
		/// The chosen offer travels with the trigger as its argument.
		/// </summary>
		public void HandlePayWithPayPal(IOffer offer)
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
		}

		public void HandlePayWithFastSpring(IOffer offer)
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
		}
		
		#endregion


		#region IEnterKeyResultHandler implementation
		
		public void HandleKeyChanged(string key)
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.EnterKeyTyping, key);
		}

		public void HandleEnteredKeyAccept(string key)
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.EnterKeyAccept, key);
		}

		public void HandleGetKeyLink()
		{
			_stateMachine.Fire(SubtitlesPackStateMachineTrigger.EnterKeyGetKey);
		}

		/// <summary>
		/// Bypasses the state machine. On a successful reactivation it activates the pack, reports
		/// the activation and closes the enter-key dialog itself. A failed reactivation changes
		/// nothing.
		/// </summary>
		public void HandleReactivateKeyLink(string key)
		{
			if (_reactivateKeyService.TryReactivateKey(key))
			{
				_subtitlesPack.Activate(key);

				if (_keyActivationStatisticsSender != null)
				{
					_keyActivationStatisticsSender.SendKeyActivation(key);
				}

				_packSaleUiService.CloseEnterKey();
			}
		}

		public void HandleGetFreeKeyLink(string key)
		{
			// This wizard offers no free keys, so the call always throws NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion


		#region Public methods

		public void Start()
		{
			// An installed pack opens the installed-key view with its current license key instead
			// of the offer.
			if (_subtitlesPack.IsInstalled)
			{
				_stateMachine.Fire(SubtitlesPackStateMachineTrigger.EnterKeyInstalledShow, _subtitlesPack.GetLicense().Key);
			}
			else
			{
				_stateMachine.Fire(SubtitlesPackStateMachineTrigger.OfferShow);
			}
		}

		#endregion


		#region Analytics

		private void SendShowOfferEvent()
		{
			// ShowPackOfferEvent is sent on every offer display. After it comes one wizard-show
			// event chosen by where the form was opened from. For example, FromAds yields
			// SubtitlesPackShowWizardFromAdsEvent, and any source not listed falls back to the
			// generic SubtitlesPackShowWizardEvent.
			_analytics.HandleEvent(new ShowPackOfferEvent("Subtitles Pack"));

			IEvent showWizardEvent;
			switch (_purchaseFormSource)
			{
				case SubtitlesPackPurchaseFormSource.FromMenu:
					showWizardEvent = new SubtitlesPackShowWizardFromMenuEvent(_wizardSessionId);
					break;
				case SubtitlesPackPurchaseFormSource.FromAds:
					showWizardEvent = new SubtitlesPackShowWizardFromAdsEvent(_wizardSessionId);
					break;
				case SubtitlesPackPurchaseFormSource.FromEditor:
					showWizardEvent = new SubtitlesPackShowWizardFromEditorEvent(_wizardSessionId);
					break;
				case SubtitlesPackPurchaseFormSource.FromConversion:
					showWizardEvent = new SubtitlesPackShowWizardFromConversionEvent(_wizardSessionId);
					break;
				case SubtitlesPackPurchaseFormSource.FromMainWindow:
					showWizardEvent = new SubtitlesPackShowWizardFromMainWindowEvent(_wizardSessionId);
					break;
				default:
					showWizardEvent = new SubtitlesPackShowWizardEvent(_wizardSessionId);
					break;
			}

			_analytics.HandleEvent(showWizardEvent);
		}

		private void SendShowDiscountOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Subtitles Pack"));
			_analytics.HandleEvent(new GiraffeSubtitlesPackShowFormEvent(_wizardSessionId));
			// Reads the discount price from the discount offer view model through the spy
			// property, so the view models must already exist; the constructor creates them.
			_analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(_wizardSessionId, "Subtitles Pack", PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
		}

		private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// A discount purchase takes priority over the offer type and never also sends the
			// OneYear or Unlimited click events. Offer types other than those two send no
			// type-specific event.
			if (State == SubtitlesPackSellingState.OpenPayPalUrlFromDiscount)
			{
				_analytics.HandleEvent(new GiraffeSubtitlesPackPayPalClickEvent());
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("paypal", "Subtitles Pack", offerAcceptedEventArgs.Offer.Price));
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
			{
				_analytics.HandleEvent(new SubtitlesPackPayPalOneYearClickEvent());
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
			{
				_analytics.HandleEvent(new SubtitlesPackPayPalUnlimitedClickEvent());
			}

			// The summary click event is always sent, labelled Giraffe Subtitles Pack for a
			// discount purchase and Subtitles Pack otherwise, with PP as the system code and the
			// offer type's name.
			var clickPaymentEvent = State == SubtitlesPackSellingState.OpenPayPalUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Subtitles Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Subtitles Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString());

			_analytics.HandleEvent(clickPaymentEvent);
		}

		private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// Mirrors the PayPal analytics using the FastSpring events, "card" as the payment
			// method and FS as the system code.
			if (State == SubtitlesPackSellingState.OpenFastSpringUrlFromDiscount)
			{
				_analytics.HandleEvent(new GiraffeSubtitlesPackFastSpringClickEvent());
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("card", "Subtitles Pack", offerAcceptedEventArgs.Offer.Price));
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
			{
				_analytics.HandleEvent(new SubtitlesPackFastSpringOneYearClickEvent());
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
			{
				_analytics.HandleEvent(new SubtitlesPackFastSpringUnlimitedClickEvent());
			}

			var clickPaymentEvent = State == SubtitlesPackSellingState.OpenFastSpringUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Subtitles Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Subtitles Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

			_analytics.HandleEvent(clickPaymentEvent);
		}

		#endregion
	}
}
