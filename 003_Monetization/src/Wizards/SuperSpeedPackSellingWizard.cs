/*
 * Drives the Super Speed pack purchase flow. View callbacks fire triggers on the state machine,
 * and its events call private handlers that show views, start payments, check and activate keys,
 * and send analytics. It adds a discount offer step, shown only when the injected business feature
 * applies and otherwise treated as a close. Payment analytics read the current state to tell
 * discount purchases from regular ones, so they must be sent before UrlOpened moves the machine
 * on. Start must be called once to choose the first screen.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Features;
using Common.Models;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Toggling.Experiments;

namespace Monetization.Wizards
{
	public class SuperSpeedPackSellingWizard : ISuperSpeedPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
	{
		private readonly IPack _superSpeedPack;
		private readonly ILicenseChecker _licenseChecker;
		private readonly ISuperSpeedPackStateMachine _stateMachine;
		private readonly IPackSaleUiService _packSaleUiService;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IBusinessFeature _giraffeDisplayCondition;

		/// <summary>
		/// Also read by SendShowDiscountOfferEvent to get the discount price. The cast throws
		/// InvalidCastException unless the UI service implements the spy interface.
		/// </summary>
		public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

		/// <summary>
		/// One id per wizard instance; it ties the discount-form analytics event to this session.
		/// </summary>
		private readonly Guid _wizardSessionId = Guid.NewGuid();

		public SuperSpeedPackSellingWizard(
			IPack superSpeedPack,
			ILicenseChecker licenseChecker,
			ISuperSpeedPackStateMachine stateMachine,
			IPackSaleUiService packSaleUiService,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
			IPaymentSystem inAppFastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment,
			ICompatibilityChecker inAppCompatibilityChecker,
			IAvailableExperimentsRegistry availableExperiments,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition
		)
		{
			_superSpeedPack = superSpeedPack;
			_licenseChecker = licenseChecker;
			_stateMachine = stateMachine;
			_packSaleUiService = packSaleUiService;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment =
				fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment =
				inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;

			// Registers this wizard as both result handlers before any state-machine event is
			// subscribed.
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
			// Re-raises the state machine's completion. The null-conditional call allows no
			// subscribers.
			_stateMachine.Completed += () =>
			{
				Completed?.Invoke();
			};
		}

		public SuperSpeedPackSellingState State => _stateMachine.CurrentState;

		private void ShowOffer(object sender, EventArgs e)
		{
			SendShowOfferEvent();
			_packSaleUiService.ShowOffer();
		}

		/// <summary>
		/// For example, when the state machine raises DiscountOfferShow and IsApplicable returns
		/// false, no discount analytics are sent and HandleClose fires CloseClicked, so the flow
		/// continues as if the user had closed the view.
		/// </summary>
		private void ShowDiscountOffer(object sender, EventArgs e)
		{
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
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			_payPalPaymentSystem.Pay(paymentInfo);

			SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.UrlOpened);
		}

		private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			// Both branches use the cross-sell experiment payment systems; the compatibility check
			// only chooses between the in-app and regular variants.
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystemForPreselectedCrossSellItemsExperiment.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystemForPreselectedCrossSellItemsExperiment.Pay(paymentInfo);
			}

			// Must run before UrlOpened is fired, because the analytics read State to decide
			// whether the purchase came from the discount offer.
			SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.UrlOpened);
		}

		private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
		{
			var keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
			// The reactivation service gets the result before the UI so that a later
			// reactivate-link click uses the latest validation.
			_reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
			_packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
		}

		private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
		{
			// Activation and statistics come before the success-dialog trigger, and the key-entry
			// view is closed last.
			_superSpeedPack.Activate(e.Key);
			_keyActivationStatisticsSender?.SendKeyActivation(e.Key);
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.SuccessDialogShow);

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

		public void HandleClose()
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.CloseClicked);
		}

		public void HandleAlreadyHaveKey()
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
		}

		public void HandlePayWithPayPal(IOffer offer)
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
		}

		public void HandlePayWithFastSpring(IOffer offer)
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
		}

		public void HandleKeyChanged(string key)
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.EnterKeyTyping, key);
		}

		public void HandleEnteredKeyAccept(string key)
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.EnterKeyAccept, key);
		}

		public void HandleGetKeyLink()
		{
			_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.EnterKeyGetKey);
		}

		/// <summary>
		/// Bypasses the state machine: a key accepted by the reactivation service is activated and
		/// the key-entry view is closed, with no success dialog requested.
		/// </summary>
		public void HandleReactivateKeyLink(string key)
		{
			if (_reactivateKeyService.TryReactivateKey(key))
			{
				_superSpeedPack.Activate(key);
				_keyActivationStatisticsSender?.SendKeyActivation(key);
				_packSaleUiService.CloseEnterKey();
			}
		}

		/// <summary>
		/// This flow has no free-key path; any call throws NotSupportedException.
		/// </summary>
		public void HandleGetFreeKeyLink(string key)
		{
			throw new NotSupportedException();
		}

		public event Action Completed;

		/// <summary>
		/// An installed pack goes straight to the installed-key view with its license key;
		/// otherwise the regular offer is shown first.
		/// </summary>
		public void Start()
		{
			if (_superSpeedPack.IsInstalled)
			{
				_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.EnterKeyInstalledShow, _superSpeedPack.GetLicense().Key);
			}
			else
			{
				_stateMachine.Fire(SuperSpeedPackStateMachineTrigger.OfferShow);
			}
		}

		private void SendShowOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Super Speed"));
		}

		private void SendShowDiscountOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Super Speed"));
			// The price comes from the discount offer view model through the spy cast, so the view
			// model must already hold an offer when this runs.
			_analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(_wizardSessionId, "Super Speed", PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
		}

		private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// For example, if State is OpenPayPalUrlFromDiscount, the click is reported as
			// "Giraffe Super Speed" and a second experiment event with the offer price is sent. In
			// any other state, only a "Super Speed" click event is sent.
			var clickPaymentButtonEvent = State == SuperSpeedPackSellingState.OpenPayPalUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Super Speed", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Super Speed", "PP", offerAcceptedEventArgs.Offer.Type.ToString());
			_analytics.HandleEvent(clickPaymentButtonEvent);

			if (State == SuperSpeedPackSellingState.OpenPayPalUrlFromDiscount)
			{
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("paypal", "Super Speed", offerAcceptedEventArgs.Offer.Price));
			}
		}

		private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// Same rule as the PayPal case, keyed on OpenFastSpringUrlFromDiscount and reporting
			// "card" in the experiment event.
			var clickPaymentButtonEvent = State == SuperSpeedPackSellingState.OpenFastSpringUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Super Speed", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Super Speed", "FS", offerAcceptedEventArgs.Offer.Type.ToString());
			_analytics.HandleEvent(clickPaymentButtonEvent);

			if (State == SuperSpeedPackSellingState.OpenFastSpringUrlFromDiscount)
			{
				_analytics.HandleEvent(new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent("card", "Super Speed", offerAcceptedEventArgs.Offer.Price));
			}
		}
	}
}
