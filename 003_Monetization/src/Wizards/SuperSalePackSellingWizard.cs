/*
 * Drives the Super Sale pack purchase flow. Calls from the offer and key-entry views arrive
 * through the handler interfaces and become triggers on the injected state machine. The state
 * machine's events then call back into private handlers that show views, start payments, check and
 * activate keys, and send analytics. Most view actions therefore pass through the state machine
 * before anything visible happens. Start must be called once after construction to choose the
 * first screen, and Completed is re-raised from the state machine's own completion event.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Models;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.SuperSale;
using Toggling.Experiments;

namespace Monetization.Wizards
{
	public class SuperSalePackSellingWizard : ISuperSalePackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, ISuperSalePackSellingWizardSpy
	{
		private readonly ISuperSalePackStateMachine _superSalePackStateMachine;
		private readonly IPack _superSalePack;
		private readonly ILicenseChecker _licenseChecker;
		private readonly ISuperSalePackUiService _packSaleUiService;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly IAvailableExperimentsRegistry _availableExperiments;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		/// <summary>
		/// Created once per wizard instance, so every show-offer event from this instance carries
		/// the same session id and a new wizard gets a new one.
		/// </summary>
		private readonly Guid _wizardSessionId = Guid.NewGuid();

		public SuperSalePackSellingWizard(
			IPack superSalePack,
			ILicenseChecker licenseChecker,
			ISuperSalePackStateMachine superSalePackStateMachine,
			ISuperSalePackUiService packSaleUiService,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			IAvailableExperimentsRegistry availableExperiments,
			IReactivateKeyService reactivateKeyService,
			ICompatibilityChecker inAppCompatibilityChecker
		)
		{
			_superSalePackStateMachine = superSalePackStateMachine;
			_superSalePack = superSalePack;
			_licenseChecker = licenseChecker;
			_packSaleUiService = packSaleUiService;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_availableExperiments = availableExperiments;

			// Passes the wizard itself as both handlers, so the view models report user actions
			// back to this instance. This happens before the event subscriptions below.
			_packSaleUiService.InitializeViewModels(this, this);

			// Each subscription links one state-machine event to its handler. If a line is
			// dropped, that screen or action never happens even though the trigger is still
			// accepted.
			_superSalePackStateMachine.OfferShow += ShowOffer;
			_superSalePackStateMachine.EnterKeyShow += KeyEnter;
			_superSalePackStateMachine.UrlPayPalOpening += UrlPayPalOpening;
			_superSalePackStateMachine.UrlFastspringOpening += UrlFastspringOpening;
			_superSalePackStateMachine.EnterKeyTyping += KeyEnterTyping;
			_superSalePackStateMachine.EnterKeyAccept += KeyEnterAccept;
			_superSalePackStateMachine.SuccessDialog += ShowSuccessDialog;
			_superSalePackStateMachine.EnterKeyInstalled += EnterKeyInstalled;
			// Forwards the state machine's completion to the wizard's own Completed event. The
			// null-conditional call means having no subscriber is allowed.
			_superSalePackStateMachine.Completed += () =>
			{
				Completed?.Invoke();
			};

			_reactivateKeyService = reactivateKeyService;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
		}

		public SuperSalePackSellingState State => _superSalePackStateMachine.CurrentState;
		/// <summary>
		/// The cast throws InvalidCastException unless the injected UI service also implements the
		/// spy interface.
		/// </summary>
		public ISuperSalePackUiServiceSpy PackSaleUiService => (ISuperSalePackUiServiceSpy)_packSaleUiService;

		public void HandleClose()
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.CloseClicked);
		}

		public void HandleAlreadyHaveKey()
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
		}

		public void HandlePayWithPayPal(IOffer offer)
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.OfferPayPalButtonClicked, offer);
		}

		public void HandlePayWithFastSpring(IOffer offer)
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
		}

		public void HandleKeyChanged(string key)
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.EnterKeyTyping, key);
		}

		public void HandleEnteredKeyAccept(string key)
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.EnterKeyAccept, key);
		}

		public void HandleGetKeyLink()
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.EnterKeyGetKey);
		}

		/// <summary>
		/// Works outside the state machine: it activates the key only when the reactivation service
		/// accepts it. Unlike KeyEnterAccept, it fires no trigger, so no success dialog is
		/// requested. On a false result nothing changes.
		/// </summary>
		public void HandleReactivateKeyLink(string key)
		{
			if (_reactivateKeyService.TryReactivateKey(key))
			{
				_superSalePack.Activate(key);
				// The statistics sender is optional; when it is null, activation still proceeds
				// without statistics.
				_keyActivationStatisticsSender?.SendKeyActivation(key);
				_packSaleUiService.CloseEnterKey();
			}
		}

		public void HandleGetFreeKeyLink(string key)
		{
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.EnterKeyGetFreeKey, key);
		}

		/// <summary>
		/// For an installed pack, the current license key is passed along so the installed-key view
		/// can show it. Otherwise the offer is shown, which also sends the show-offer analytics
		/// through ShowOffer.
		/// </summary>
		public void Start()
		{
			if (_superSalePack.IsInstalled)
			{
				_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.EnterKeyInstalledShow, _superSalePack.GetLicense().Key);
			}
			else
			{
				_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.OfferShow);
			}
		}

		public event Action Completed;

		private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// A fresh Guid per click gives every payment attempt its own id, even for the same
			// offer.
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			_payPalPaymentSystem.Pay(paymentInfo);

			SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);

			// Fired only after the payment has been started and analytics sent, so the state
			// machine moves on once the URL is open.
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.UrlOpened);
		}

		private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			// The compatibility check picks the in-app FastSpring payment system when it reports
			// true, and the regular FastSpring system otherwise.
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystem.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystem.Pay(paymentInfo);
			}

			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.UrlOpened);
		}

		private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
		{
			// Runs on each key change. The reactivation service receives the validation result
			// before the UI applies it, so its state is current when the reactivate link is used.
			var keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
			_reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
			_packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
		}

		private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
		{
			// Activation and statistics come first, then the success-dialog trigger, and only then
			// is the key-entry view closed.
			_superSalePack.Activate(e.Key);
			_keyActivationStatisticsSender?.SendKeyActivation(e.Key);
			_superSalePackStateMachine.Fire(SuperSalePackStateMachineTrigger.SuccessDialogShow);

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

		private void KeyEnter(object sender, EventArgs e)
		{
			_packSaleUiService.ShowEnterKey();
		}

		private void ShowOffer(object sender, EventArgs e)
		{
			SendShowOfferEvent();
			_packSaleUiService.ShowOffer();
		}

		private void SendShowOfferEvent()
		{
			// Sends two events for one showing: a generic pack-offer event and a Super Sale event
			// tied to this wizard's session id.
			_analytics.HandleEvent(new ShowPackOfferEvent("Super Sale Pack"));
			_analytics.HandleEvent(new SuperSalePackShowOfferEvent(_wizardSessionId));
		}

		private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			_analytics.HandleEvent(new SuperSalePaymentButtonClickEvent("paypal"));
			// One click produces three events. The "Super Sale" click always reports
			// StaticProlongation as its type, while the "Super Sale Pack" click reports the type
			// of the chosen offer.
			_analytics.HandleEvent(new ClickPaymentButtonEvent("Super Sale", "PP", OfferType.StaticProlongation.ToString()));
			_analytics.HandleEvent(new ClickPaymentButtonEvent("Super Sale Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString()));
		}

		private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			_analytics.HandleEvent(new SuperSalePaymentButtonClickEvent("card"));
			_analytics.HandleEvent(new ClickPaymentButtonEvent("Super Sale", "FS", OfferType.StaticProlongation.ToString()));
			_analytics.HandleEvent(new ClickPaymentButtonEvent("Super Sale Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString()));
		}
	}
}
