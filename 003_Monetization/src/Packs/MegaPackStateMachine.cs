/*
 * Drives the mega pack sale dialog as a Stateless state machine whose state lives in CurrentState.
 * Callers fire triggers; entry actions unpack the first argument where needed and raise events
 * through the injected executor. A typical run goes Initial, Offer, a payment URL state, EnterKey,
 * EnterKeyTyping, EnterKeyAccept, SuccessDialog, Completed. Completed then fires
 * CompletedEventFired itself, which puts the machine back in Initial.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs
{
	/// <summary>
	/// Of these triggers, the two payment clicks must carry an IOffer as their argument.
	/// EnterKeyTyping, EnterKeyAccept and EnterKeyInstalledShow must carry the key string.
	/// </summary>
	public enum MegaPackStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		OfferShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyTyping,
		EnterKeyGetKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired
	}

	public enum MegaPackSellingState
	{
		Initial,
		Offer,
		EnterKey,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		EnterKeyTyping,
		SuccessDialog,
		EnterKeyAccept,
		EnterKeyInstalled,
		Completed
	}

	/// <summary>
	/// Mega pack flow: a single offer without a discount step, so closing almost anywhere
	/// completes the flow.
	/// </summary>
	public class MegaPackStateMachine : IMegaPackStateMachine
	{
		/// <summary>
		/// Every event is raised inside _wrapper.Execute, so how and where handlers run is up to
		/// this executor.
		/// </summary>
		private readonly IExecutor _wrapper;
		private StateMachine<MegaPackSellingState, MegaPackStateMachineTrigger> _stateMachine;

		public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
		public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
		public event EventHandler OfferShow;
		public event EventHandler EnterKeyShow;
		public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
		public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
		public event EventHandler SuccessDialog;
		public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

		public event Action Completed;
		public event Action NewOfferWindowShown;

		/// <summary>
		/// The state machine reads and writes this property through the accessor and mutator it was
		/// given, so this is the only copy of the state.
		/// </summary>
		public MegaPackSellingState CurrentState { get; private set; }

		/// <summary>
		/// The machine starts from whatever state is passed in, not necessarily Initial.
		/// </summary>
		public MegaPackStateMachine(IExecutor wrapper, MegaPackSellingState initial)
		{
			_wrapper = wrapper;
			CurrentState = initial;
			_stateMachine = new StateMachine<MegaPackSellingState, MegaPackStateMachineTrigger>(() => CurrentState, s => CurrentState = s);
			// Initial accepts only OfferShow and EnterKeyInstalledShow. Stateless throws
			// InvalidOperationException for any other trigger, because no unhandled-trigger
			// handler is set.
			_stateMachine.Configure(MegaPackSellingState.Initial)
				.Permit(MegaPackStateMachineTrigger.OfferShow, MegaPackSellingState.Offer)
				.Permit(MegaPackStateMachineTrigger.EnterKeyInstalledShow, MegaPackSellingState.EnterKeyInstalled);

			// There is no discount offer, so close on the offer goes straight to Completed.
			_stateMachine.Configure(MegaPackSellingState.Offer)
				.Permit(MegaPackStateMachineTrigger.OfferPayPalButtonClicked, MegaPackSellingState.OpenPayPalUrl)
				.Permit(MegaPackStateMachineTrigger.OfferFastSpringButtonClicked, MegaPackSellingState.OpenFastSpringUrl)
				.Permit(MegaPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, MegaPackSellingState.EnterKey)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Completed)
				.OnEntry(OnOfferShow)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

			// A payment URL state accepts only UrlOpened, which leads to EnterKey, so firing
			// CloseClicked here throws.
			_stateMachine.Configure(MegaPackSellingState.OpenPayPalUrl)
				.Permit(MegaPackStateMachineTrigger.UrlOpened, MegaPackSellingState.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

			_stateMachine.Configure(MegaPackSellingState.OpenFastSpringUrl)
				.Permit(MegaPackStateMachineTrigger.UrlOpened, MegaPackSellingState.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

			// EnterKeyAccept is not permitted here, so at least one EnterKeyTyping must come
			// first.
			_stateMachine.Configure(MegaPackSellingState.EnterKey)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Completed)
				.Permit(MegaPackStateMachineTrigger.EnterKeyTyping, MegaPackSellingState.EnterKeyTyping)
				.Permit(MegaPackStateMachineTrigger.EnterKeyGetKey, MegaPackSellingState.Offer)
				.OnEntry(OnEnterKeyShow);

			// Reentry on each keystroke re-raises EnterKeyTyping with the new key.
			_stateMachine.Configure(MegaPackSellingState.EnterKeyTyping)
				.PermitReentry(MegaPackStateMachineTrigger.EnterKeyTyping)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Completed)
				.Permit(MegaPackStateMachineTrigger.EnterKeyAccept, MegaPackSellingState.EnterKeyAccept)
				.Permit(MegaPackStateMachineTrigger.EnterKeyGetKey, MegaPackSellingState.Offer)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

			_stateMachine.Configure(MegaPackSellingState.EnterKeyAccept)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Completed)
				.Permit(MegaPackStateMachineTrigger.SuccessDialogShow, MegaPackSellingState.SuccessDialog)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

			// Closing the installed-key notice goes straight to Initial, so Completed is never
			// raised on this path.
			_stateMachine.Configure(MegaPackSellingState.EnterKeyInstalled)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Initial)
				.OnEntryFrom(WrapTriggerWithParameters(MegaPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

			_stateMachine.Configure(MegaPackSellingState.SuccessDialog)
				.Permit(MegaPackStateMachineTrigger.CloseClicked, MegaPackSellingState.Completed)
				.Permit(MegaPackStateMachineTrigger.SuccessDialogOkClicked, MegaPackSellingState.Completed)
				.OnEntry(OnSuccessDialog);

			// Completed is transient: OnCompleted fires CompletedEventFired to return to Initial,
			// ready for another OfferShow.
			_stateMachine.Configure(MegaPackSellingState.Completed)
				.Permit(MegaPackStateMachineTrigger.CompletedEventFired, MegaPackSellingState.Initial)
				.OnEntry(OnCompleted);
		}

		/// <summary>
		/// The whole params array is passed as the single object argument, so entry actions receive
		/// an object[] and read element 0. For example, Fire(OfferPayPalButtonClicked, offer) hands
		/// OnUrlPayPalOpening new object[] { offer }. If such a trigger is fired with no arguments,
		/// the entry action throws IndexOutOfRangeException.
		/// </summary>
		public void Fire(MegaPackStateMachineTrigger trigger, params object[] parameters)
		{
			var parametrizedTrigger = WrapTriggerWithParameters(trigger);
			_stateMachine.Fire<object>(parametrizedTrigger, parameters);
		}

		/// <summary>
		/// Runs only when Offer is entered through the OfferShow trigger, while OnOfferShow runs on
		/// every entry. Returning via EnterKeyGetKey therefore raises OfferShow but not
		/// NewOfferWindowShown.
		/// </summary>
		private void OnNewOfferWindowShow(object parameter)
		{
			_wrapper.Execute(() =>
			{
				NewOfferWindowShown?.Invoke();
			});
		}

		/// <summary>
		/// Inside the executed action, Completed listeners run before the machine moves to Initial,
		/// so CurrentState still reads Completed during their handlers.
		/// </summary>
		private void OnCompleted()
		{
			_wrapper.Execute(() =>
			{
				Completed?.Invoke();
				Fire(MegaPackStateMachineTrigger.CompletedEventFired);
			});
		}

		private void OnSuccessDialog()
		{
			_wrapper.Execute(() =>
			{
				SuccessDialog?.Invoke(this, EventArgs.Empty);
			});
		}

		/// <summary>
		/// Fire and every OnEntryFrom registration go through this wrapper, so each trigger carries
		/// exactly one object argument.
		/// </summary>
		private StateMachine<MegaPackSellingState, MegaPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(MegaPackStateMachineTrigger trigger)
		{
			return new StateMachine<MegaPackSellingState, MegaPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
		}

		/// <summary>
		/// The offer is cast before Execute, so a missing or wrongly typed argument throws during
		/// Fire, not inside the executor.
		/// </summary>
		private void OnUrlFastspringOpening(object param)
		{
			var offer = (IOffer)((object[])param)[0];
			_wrapper.Execute(() =>
			{
				UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
			});
		}

		private void OnUrlPayPalOpening(object param)
		{
			var offer = (IOffer)((object[])param)[0];
			_wrapper.Execute(() =>
			{
				UrlPayPalOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
			});
		}

		private void OnOfferShow()
		{
			_wrapper.Execute(() =>
			{
				OfferShow?.Invoke(this, EventArgs.Empty);
			});
		}

		private void OnEnterKeyShow()
		{
			_wrapper.Execute(() =>
			{
				EnterKeyShow?.Invoke(this, EventArgs.Empty);
			});
		}

		/// <summary>
		/// Raised on the first keystroke from EnterKey and again on each reentry.
		/// </summary>
		private void OnEnterKeyTyping(object param)
		{
			var key = (string)((object[])param)[0];
			_wrapper.Execute(() =>
			{
				EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
			});

		}

		private void OnEnterKeyAccept(object param)
		{
			var key = (string)((object[])param)[0];
			_wrapper.Execute(() =>
			{
				EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
			});
		}

		private void OnEnterKeyInstalledShow(object param)
		{
			var key = (string)((object[])param)[0];
			_wrapper.Execute(() =>
			{
				EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
			});
		}
	}
}
