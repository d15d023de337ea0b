/*
 * Drives one remove-branding purchase session: the state machine raises events, the handlers here
 * show dialogs, start payments and log analytics, then fire the next trigger. UI callbacks come in
 * through the public Handle methods, which only translate clicks and key input into state machine
 * triggers, so the state machine alone decides what happens next. Start must be called once to
 * leave the initial state, and Completed reports the end of the session together with the purchase
 * form source. One session id is shared by every analytics event from the same wizard instance.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Analytics.Events.SELVIRO.NewDesignRemoveBranding;
using Common.DravotoDialogs;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.CustomEventArgs;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Common.Features;
using Toggling.Experiments;
using Toggling.Experiments.SelviroNewDesignRbExperiment;
using Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Monetization.Wizards
{
	public class RemoveBrandingPackSellingWizard : IRemoveBrandingPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
	{
		/// <summary>
		/// Created once per wizard, so all show and form events from one session can be correlated.
		/// </summary>
		private readonly Guid _wizardSessionId = Guid.NewGuid();
		private readonly IPack _removeBrandingPack;
		private readonly ILicenseChecker _licenseChecker;
		private readonly IRemoveBrandingPackStateMachine _stateMachine;
		private readonly IPackSaleUiService _packSaleUiService;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IAvailableExperimentsRegistry _availableExperiments;
		private readonly IPaymentParametersBuilder _paymentParametersBuilder;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly RemoveBrandingPackPurchaseFormSource _purchaseFormSource;
		/// <summary>
		/// Null when the registry returns no such experiment; the payment-click analytics check for
		/// null before reading its variant.
		/// </summary>
		private readonly IExperiment<RemoveBrandingPopupDesignExperimentVariant> _newRemoveBrandingPopupExperiment;

		public RemoveBrandingPackSellingWizard(IPack removeBrandingPack,
			ILicenseChecker licenseChecker,
			IRemoveBrandingPackStateMachine stateMachine,
			IPackSaleUiService packSaleUiService,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition,
			IAvailableExperimentsRegistry availableExperiments,
			IPaymentParametersBuilder paymentParametersBuilder,
			RemoveBrandingPackPurchaseFormSource purchaseFormSource)
		{
			_removeBrandingPack = removeBrandingPack;
			_licenseChecker = licenseChecker;
			_stateMachine = stateMachine;
			_packSaleUiService = packSaleUiService;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			// The wizard implements the offer, close and enter-key result interfaces, so the view
			// models call back into the Handle methods below.
			_packSaleUiService.InitializeViewModels(this, this);
			_stateMachine.OfferShow += ShowOffer;
			_stateMachine.DiscountOfferShow += ShowDiscountOffer;
			_stateMachine.EnterKeyShow += KeyEnter;
			_stateMachine.UrlPayPalOpening += UrlPayPalOpening;
			_stateMachine.UrlFastspringOpening += UrlFastspringOpening;
			_stateMachine.EnterKeyTyping += KeyEnterTyping;
			_stateMachine.EnterKeyAccept += KeyEnterAccept;
			_stateMachine.SuccessDialog += ShowSuccessDialog;
			_stateMachine.EnterKeyInstalled += EnterKeyInstalled;
			// The lambda reads _purchaseFormSource when Completed fires, not when it is
			// subscribed, so the later assignment in this constructor is still seen.
			_stateMachine.Completed += delegate
			{
				Completed?.Invoke(this, new FormSourceEventArgs(_purchaseFormSource));
			};
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_availableExperiments = availableExperiments;
			_paymentParametersBuilder = paymentParametersBuilder;
			// Stored once so every payment click in this session logs the same variant.
			_newRemoveBrandingPopupExperiment = _availableExperiments.Get<RemoveBrandingPopupExperiment, RemoveBrandingPopupDesignExperimentVariant>(null);
			_purchaseFormSource = purchaseFormSource;
		}

		public event EventHandler<FormSourceEventArgs> Completed;

		/// <summary>
		/// An already installed pack skips the offer and goes straight to the installed-key view,
		/// showing the current license key.
		/// </summary>
		public void Start()
		{
			if (_removeBrandingPack.IsInstalled)
			{
				_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyInstalledShow, _removeBrandingPack.GetLicense().Key);
			}
			else
			{
				_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferShow);
			}
		}

		private void ShowOffer(object sender, EventArgs e)
		{
			SendShowOfferEvent();
			_packSaleUiService.ShowOffer();
		}

		/// <summary>
		/// When the discount condition does not apply, the discount offer is never shown and the
		/// wizard behaves as if close was clicked.
		/// </summary>
		private void ShowDiscountOffer(object sender, EventArgs e)
		{
			if (_giraffeDisplayCondition.IsApplicable())
			{
				SendShowDiscountOfferEvent();
				_packSaleUiService.ShowDiscountOffer();
				return;
			}
			HandleClose();
		}

		private void KeyEnter(object sender, EventArgs e)
		{
			_packSaleUiService.ShowEnterKey();
		}

		/// <summary>
		/// Each payment attempt gets a new id, so retrying creates a separate payment. Analytics
		/// run before UrlOpened is fired because they branch on State, which that trigger may
		/// change.
		/// </summary>
		private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			_payPalPaymentSystem.Pay(paymentInfo);
			SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.UrlOpened);
		}

		/// <summary>
		/// The state tells the regular offer apart from the discount offer: OpenFastSpringUrl is
		/// the regular path, and any other state here is taken as the discount path.
		/// </summary>
		private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

			if (State == RemoveBrandingPackSellingState.OpenFastSpringUrl)
			{
				HandleFastspringRegularPayment(paymentInfo);
			}
			else
			{
				HandleFastSpringDiscountPayment(paymentInfo);
			}
			SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.UrlOpened);
		}

		/// <summary>
		/// Pays in-app when the compatibility checker allows it and otherwise uses the external
		/// FastSpring system. Any offer type other than OneYear is logged as an unlimited click.
		/// </summary>
		private void HandleFastspringRegularPayment(IPaymentInfo paymentInfo)
		{
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystem.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystem.Pay(paymentInfo);
			}
			if (paymentInfo.Offer.Type == OfferType.OneYear)
			{
				_analytics.HandleEvent(new RemoveBrandingFastSpringOneYearClickEvent(paymentInfo.Offer.Price));
			}
			else
			{
				_analytics.HandleEvent(new RemoveBrandingFastSpringUnlimitedClickEvent(paymentInfo.Offer.Price));
			}
			_analytics.HandleEvent(new RemoveBrandingtPaymentSystemClickEvent("fastspring", paymentInfo.Offer.Type.ToString(), _purchaseFormSource.ToString()));
		}

		/// <summary>
		/// Same payment-system choice as the regular path, but it logs a single discount click
		/// event with no offer details.
		/// </summary>
		private void HandleFastSpringDiscountPayment(IPaymentInfo paymentInfo)
		{
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystem.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystem.Pay(paymentInfo);
			}
			_analytics.HandleEvent(new GiraffeRemoveBrandingFastSpringClickEvent());
		}

		/// <summary>
		/// Runs on every key change; the same validation result goes to the reactivation service
		/// and to the UI so both stay in step.
		/// </summary>
		private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
		{
			var keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
			_reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
			_packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
		}

		/// <summary>
		/// The pack is activated before the success dialog is triggered, and the statistics sender
		/// may be null, in which case no activation statistic is sent.
		/// </summary>
		private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
		{
			_removeBrandingPack.Activate(e.Key);
			_keyActivationStatisticsSender?.SendKeyActivation(e.Key);
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.SuccessDialogShow);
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

		/// <summary>
		/// Also reached from ShowDiscountOffer when the discount does not apply.
		/// </summary>
		public void HandleClose()
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.CloseClicked);
		}

		public void HandleAlreadyHaveKey()
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
		}

		public void HandlePayWithPayPal(IOffer offer)
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
		}

		public void HandlePayWithFastSpring(IOffer offer)
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
		}

		public void HandleKeyChanged(string key)
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping, key);
		}

		public void HandleEnteredKeyAccept(string key)
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyAccept, key);
		}

		public void HandleGetKeyLink()
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey);
		}

		/// <summary>
		/// Bypasses the state machine: on a successful reactivation the pack is activated and the
		/// key dialog is closed without firing any trigger, so no success dialog is shown. On
		/// failure nothing happens.
		/// </summary>
		public void HandleReactivateKeyLink(string key)
		{
			if (_reactivateKeyService.TryReactivateKey(key))
			{
				_removeBrandingPack.Activate(key);
				_keyActivationStatisticsSender?.SendKeyActivation(key);
				_packSaleUiService.CloseEnterKey();
			}
		}

		public void HandleGetFreeKeyLink(string key)
		{
			_stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyGetFreeKey, key);
		}

		public RemoveBrandingPackSellingState State => _stateMachine.CurrentState;

		/// <summary>
		/// Direct cast, so it throws InvalidCastException if the UI service does not also implement
		/// the spy interface.
		/// </summary>
		public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

		/// <summary>
		/// Logs the generic offer-shown event and then the events for the source the form was
		/// opened from. Two of the sources also tag later payments with a sales-pipeline parameter.
		/// A source not listed in the switch leaves showWizardEvent null and source empty.
		/// </summary>
		private void SendShowOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Remove Branding"));
			IEvent showWizardEvent = null;
			var source = string.Empty;
			switch (_purchaseFormSource)
			{
				case RemoveBrandingPackPurchaseFormSource.FromMenu:
					showWizardEvent = new RemoveBrandingPackShowWizardFromMenuEvent(_wizardSessionId);
					source = "menu";
					break;
				case RemoveBrandingPackPurchaseFormSource.FromOutputProperties:
					_paymentParametersBuilder.SetAdditionalParameter("selviro_remove_branding_sales_pipeline", "from_format_properities");
					showWizardEvent = new RemoveBrandingPackShowWizardFromOutputProperties(_wizardSessionId);
					source = "format_properities";
					break;
				case RemoveBrandingPackPurchaseFormSource.FromPopupNotification:
					// The notification-popup source logs the same event type as the
					// output-properties source; only the payment parameter and the source string
					// tell them apart.
					showWizardEvent = new RemoveBrandingPackShowWizardFromOutputProperties(_wizardSessionId);
					_paymentParametersBuilder.SetAdditionalParameter("selviro_remove_branding_sales_pipeline", "from_notification_popup");
					source = "notification_popup";
					break;
			}

			var isSelviroNewDesignRbExperimentEnabled = _availableExperiments.Get<SelviroNewDesignRbExperiment, SelviroNewDesignRbExperimentVariants>().Variant == SelviroNewDesignRbExperimentVariants.Enabled;
			_analytics.HandleEvent(new SelviroNewDesignRbShowPackOfferEvent(isSelviroNewDesignRbExperimentEnabled, source));

			_analytics.HandleEvent(showWizardEvent);
			_analytics.HandleEvent(new RemoveBrandingPackShowPurchaseFormEvent(_wizardSessionId));
		}

		private void SendShowDiscountOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Remove Branding"));
			_analytics.HandleEvent(new GiraffeRemoveBrandingPackShowFormEvent(_wizardSessionId));
			// The price is read from the discount view model created by the UI service, so the
			// view models must already be initialized, which the constructor does.
			_analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(
				_wizardSessionId,
				"Remove Branding",
				PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
		}

		/// <summary>
		/// Discount-state clicks log the discount events; otherwise OneYear and Unlimited each get
		/// their own event, other types get none, and the payment-system event is always sent on
		/// this branch.
		/// </summary>
		private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			if (State == RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount)
			{
				_analytics.HandleEvent(new GiraffeRemoveBrandingPayPalClickEvent());
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent(
					"paypal",
					"Remove Branding",
					offerAcceptedEventArgs.Offer.Price));
			}
			else
			{
				if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
				{
					_analytics.HandleEvent(new RemoveBrandingPayPalOneYearClickEvent(offerAcceptedEventArgs.Offer.Price));
				}
				else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
				{
					_analytics.HandleEvent(new RemoveBrandingPayPalUnlimitedClickEvent(offerAcceptedEventArgs.Offer.Price));
				}

				_analytics.HandleEvent(new RemoveBrandingtPaymentSystemClickEvent(
					"paypal",
					offerAcceptedEventArgs.Offer.Type.ToString(),
					_purchaseFormSource.ToString()));
			}

			if (_newRemoveBrandingPopupExperiment != null)
			{
				_analytics.HandleEvent(new RemoveBrandingPopupExperimentPaypalPaymentButtonClickEvent(
					_newRemoveBrandingPopupExperiment.Variant,
					offerAcceptedEventArgs.Offer.Type.ToString().ToLowerInvariant()));
			}

			// "PP" marks PayPal here; the pack name switches to the discount one only when State
			// is the discount PayPal state.
			var clickPaymentButtonEvent =
				State == RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount ?
				new ClickPaymentButtonEvent("Giraffe Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString()) :
				new ClickPaymentButtonEvent("Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString());
			_analytics.HandleEvent(clickPaymentButtonEvent);
		}

		/// <summary>
		/// Unlike PayPal, FastSpring type-specific click events are sent in
		/// HandleFastspringRegularPayment, so only the discount "card" event and the shared events
		/// are sent here.
		/// </summary>
		private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			if (State == RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount)
			{
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent(
					"card",
					"Remove Branding",
					offerAcceptedEventArgs.Offer.Price));
			}

			if (_newRemoveBrandingPopupExperiment != null)
			{
				_analytics.HandleEvent(new RemoveBrandingPopupExperimentFastspringPaymentButtonClickEvent(
					_newRemoveBrandingPopupExperiment.Variant,
					offerAcceptedEventArgs.Offer.Type.ToString().ToLowerInvariant()));
			}

			var clickPaymentButtonEvent =
				State == RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount ?
				new ClickPaymentButtonEvent("Giraffe Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString()) :
				new ClickPaymentButtonEvent("Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString());
			_analytics.HandleEvent(clickPaymentButtonEvent);
		}

	}
}
