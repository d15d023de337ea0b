/*
 * Sells the Mp3 pack by driving a state machine: the public Handle methods and Start turn user
 * actions into triggers fired on the state machine, and the state machine answers through events
 * that the constructor wires to the private handlers. Those handlers do the real work: they show
 * forms through the UI service, start PayPal or FastSpring payments, check and activate keys, and
 * send analytics. Some handlers fire a follow-up trigger themselves, so one user action can walk
 * the machine through several states. Start must be called after construction, because it fires
 * the first trigger that decides whether the offer or the installed-key form appears.
 */
using System;
using Analytics;
using Analytics.Events.SELVIRO;
using Common.Features;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Toggling.Experiments;

namespace Monetization.Wizards
{
	/// <summary>
	/// The class implements several result-handler interfaces, which lets the constructor pass the
	/// same object to the UI service as both handlers; the spy interface exposes the current state
	/// and the UI service.
	/// </summary>
	public class Mp3PackSellingWizard : IMp3PackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
	{
		private readonly IPack _goldPack;
		private readonly ILicenseChecker _licenseChecker;
		private readonly IMp3PackStateMachine _stateMachine;
		private readonly IPackSaleUiService _packSaleUiService;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		/// <summary>
		/// There are two FastSpring payment systems, and the choice between them is made at each
		/// purchase by the compatibility checker below.
		/// </summary>
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IReferralSystemService _referralSystemService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IAvailableExperimentsRegistry _availableExperiments;
		/// <summary>
		/// The value is fixed for the life of this wizard, so the offer-show and discount-show
		/// analytics events of one run share the same id.
		/// </summary>
		private readonly Guid _wizardSessionId = Guid.NewGuid();

		public event Action Completed;

		public Mp3PackSellingState State
		{
			get
			{
				return _stateMachine.CurrentState;
			}
		}

		public IPackSaleUiServiceSpy PackSaleUiService
		{
			get
			{
				// The cast throws if the injected UI service does not implement the spy interface,
				// and SendShowDiscountOfferEvent reads the discount price through it.
				return (IPackSaleUiServiceSpy)_packSaleUiService;
			}
		}
		
		public Mp3PackSellingWizard(IPack goldPack,
			ILicenseChecker licenseChecker,
			IMp3PackStateMachine stateMachine,
			IPackSaleUiService packSaleUiService,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem, 
			ICompatibilityChecker inAppCompatibilityChecker,
			IReactivateKeyService reactivateKeyService,
			IReferralSystemService referralSystemService,
			IBusinessFeature giraffeDisplayCondition, 
			IAvailableExperimentsRegistry availableExperiments)
		{
			_goldPack = goldPack;
			_licenseChecker = licenseChecker;
			_stateMachine = stateMachine;
			_packSaleUiService = packSaleUiService;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_reactivateKeyService = reactivateKeyService;
			_referralSystemService = referralSystemService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_availableExperiments = availableExperiments;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;

			// View models are set up with this wizard as their handler before any state-machine
			// event is subscribed.
			_packSaleUiService.InitializeViewModels(this, this);

			// None of these subscriptions is ever removed.
			_stateMachine.OfferShow += ShowOffer;
			_stateMachine.DiscountOfferShow += ShowDiscountOffer;
			_stateMachine.EnterKeyShow += KeyEnter;
			_stateMachine.UrlPayPalOpening += UrlPayPalOpening;
			_stateMachine.UrlFastspringOpening += UrlFastspringOpening;
			_stateMachine.ReferalUrlOpening += ReferalUrlOpening;
			_stateMachine.EnterKeyTyping += KeyEnterTyping;
			_stateMachine.EnterKeyAccept += KeyEnterAccept;
			_stateMachine.SuccessDialog += ShowSuccessDialog;
			_stateMachine.EnterKeyInstalled += EnterKeyInstalled;
			// The state machine's completion is relayed to this class's own Completed event, and
			// the null check skips it when nobody has subscribed.
			_stateMachine.Completed += () =>
				{
					if (Completed != null)
					{
						Completed();
					}
				};
		}

		private void ShowOffer(object sender, EventArgs e)
		{
			SendShowOfferEvent();

			_packSaleUiService.ShowOffer();
		}
		
		private void ShowDiscountOffer(object sender, EventArgs e)
		{
			// When the discount condition does not apply, the discount form is skipped by firing
			// the same trigger a user's close click would.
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

		private void SendShowOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Mp3 Pack"));
			_analytics.HandleEvent(new Mp3PackShowWizardEvent(_wizardSessionId));
		}

		private void SendShowDiscountOfferEvent()
		{
			_analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Mp3 Pack"));
			_analytics.HandleEvent(new GiraffeMp3PackShowFormEvent(_wizardSessionId));
			// The price comes from the discount offer view model, reached through the spy cast of
			// the UI service.
			_analytics.HandleEvent(new AbSubscriptionGiraffePackShowFormEvent(
				_wizardSessionId, "Mp3 Pack", PackSaleUiService.ContainerViewModel.DiscountOfferViewModel.Offer.Price));
		}

		private void KeyEnter(object sender, EventArgs e)
		{
			_packSaleUiService.ShowEnterKey();
		}

		private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// Each payment attempt gets its own new id, separate from the wizard session id.
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
			_payPalPaymentSystem.Pay(paymentInfo);

			SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);

			// Analytics must run before this trigger, because it tests State for the discount path
			// and the trigger can move the machine to another state.
			_stateMachine.Fire(Mp3PackStateMachineTrigger.UrlOpened);
		}

		private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

			// The in-app FastSpring system is used when the checker reports it is compatible;
			// otherwise the regular one is used.
			if (_inAppCompatibilityChecker.IsCompatible())
			{
				_inAppFastSpringPaymentSystem.Pay(paymentInfo);
			}
			else
			{
				_fastSpringPaymentSystem.Pay(paymentInfo);
			}

			SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

			_stateMachine.Fire(Mp3PackStateMachineTrigger.UrlOpened);
		}

		private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// A click on the discount path sends the Giraffe events whatever the offer type.
			// Otherwise only OneYear and Unlimited offers get a type-specific event, and other
			// types get none. A ClickPaymentButtonEvent is always sent last; for example, an
			// Unlimited offer from the normal form sends Mp3PackPayPalUnlimitedClickEvent and then
			// ("Mp3 Pack", "PP", "Unlimited").
			if (State == Mp3PackSellingState.OpenPayPalUrlFromDiscount)
			{
				_analytics.HandleEvent(new GiraffeMp3PackPayPalClickEvent());
				_analytics.HandleEvent(
					new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent(
						"paypal",
						"Mp3 Pack",
						offerAcceptedEventArgs.Offer.Price));
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
			{
				_analytics.HandleEvent(new Mp3PackPayPalOneYearClickEvent());
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
			{
				_analytics.HandleEvent(new Mp3PackPayPalUnlimitedClickEvent());
			}

			var customAnalyticsEvent = State == Mp3PackSellingState.OpenPayPalUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Mp3 Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Mp3 Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString());

			_analytics.HandleEvent(customAnalyticsEvent);
		}

		private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
		{
			// This mirrors the PayPal branch but uses "card" in the experiment event and "FS" in
			// the final click event.
			if (State == Mp3PackSellingState.OpenFastSpringUrlFromDiscount)
			{
				_analytics.HandleEvent(new GiraffeMp3PackFastSpringClickEvent());
				_analytics.HandleEvent(
					new AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent(
						"card",
						"Mp3 Pack",
						offerAcceptedEventArgs.Offer.Price));
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
			{
				_analytics.HandleEvent(new Mp3PackFastSpringOneYearClickEvent());
			}
			else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
			{
				_analytics.HandleEvent(new Mp3PackFastSpringUnlimitedClickEvent());
			}

			var customAnalyticsEvent = State == Mp3PackSellingState.OpenFastSpringUrlFromDiscount
				? new ClickPaymentButtonEvent("Giraffe Mp3 Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
				: new ClickPaymentButtonEvent("Mp3 Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

			_analytics.HandleEvent(customAnalyticsEvent);
		}

		private void ReferalUrlOpening(object sender, KeyChangedEventArgs e)
		{
			// The analytics event carries the key the user typed and is sent before the referral
			// page opens.
			_analytics.HandleEvent(new GetFreeKeyButtonPressedEvent(e.Key));

			_referralSystemService.NavigateToReferralPage();

			_stateMachine.Fire(Mp3PackStateMachineTrigger.OpenedReferalUrl);
		}

		private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
		{
			// The same validation result goes first to the reactivation service and then to the
			// UI.
			KeyValidationResult result = _licenseChecker.CheckKey(e.Key, true);
			_reactivateKeyService.HandleKeyValidationResult(result);
			_packSaleUiService.ApplyKeyValidationResult(result);
		}

		private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
		{
			// The key is activated before statistics are sent and before the success trigger
			// fires. The statistics sender is optional, so a null one simply skips that step.
			_goldPack.Activate(e.Key);

			if (_keyActivationStatisticsSender != null)
			{
				_keyActivationStatisticsSender.SendKeyActivation(e.Key);
			}

			_stateMachine.Fire(Mp3PackStateMachineTrigger.SuccessDialogShow);

			// The enter-key form is closed only after the success trigger has been fired.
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

		public void Start()
		{
			// An already installed pack opens the installed-key form with its current license key
			// instead of the offer.
			if (_goldPack.IsInstalled)
			{
				_stateMachine.Fire(Mp3PackStateMachineTrigger.EnterKeyInstalledShow, _goldPack.GetLicense().Key);
			}
			else
			{
				_stateMachine.Fire(Mp3PackStateMachineTrigger.OfferShow);
			}
		}

		/// <summary>
		/// This is also reached internally from ShowDiscountOffer when the discount does not apply.
		/// </summary>
		public void HandleClose()
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.CloseClicked);
		}

		public void HandleAlreadyHaveKey()
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
		}

		/// <summary>
		/// The offer travels as the trigger argument and comes back to UrlPayPalOpening inside
		/// OfferAcceptedEventArgs.
		/// </summary>
		public void HandlePayWithPayPal(IOffer offer)
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.OfferPayPalButtonClicked, offer);
		}

		public void HandlePayWithFastSpring(IOffer offer)
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
		}

		public void HandleKeyChanged(string key)
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.EnterKeyTyping, key);
		}

		public void HandleEnteredKeyAccept(string key)
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.EnterKeyAccept, key);
		}

		public void HandleGetKeyLink()
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.EnterKeyGetKey);
		}

		/// <summary>
		/// Reactivation bypasses the state machine: no trigger is fired, no success dialog is
		/// shown, and a failed attempt leaves the form open with nothing else done.
		/// </summary>
		public void HandleReactivateKeyLink(string key)
		{
			if (_reactivateKeyService.TryReactivateKey(key))
			{
				_goldPack.Activate(key);

				if (_keyActivationStatisticsSender != null)
				{
					_keyActivationStatisticsSender.SendKeyActivation(key);
				}

				_packSaleUiService.CloseEnterKey();
			}
		}

		public void HandleGetFreeKeyLink(string key)
		{
			_stateMachine.Fire(Mp3PackStateMachineTrigger.EnterKeyGetFreeKey, key);
		}
	}
}
