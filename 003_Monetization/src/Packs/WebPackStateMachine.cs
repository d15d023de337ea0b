/*
 * Runs the Web pack sale dialog flow with the same transition graph as SuperSpeedPackStateMachine,
 * but over WebPackSellingState and WebPackStateMachineTrigger. Fire moves the machine between
 * states, and entry actions raise public events through the injected IExecutor. The main branch
 * and its FromDiscount twins differ only in where CloseClicked and EnterKeyGetKey lead, so the
 * discount offer is the last stop before Completed. Offer and key payloads travel as the first
 * Fire parameter, and entering Completed raises Completed before returning to Initial.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs
{
    public class WebPackStateMachine : IWebPackStateMachine
    {
        /// <summary>
        /// All public events are raised inside this executor's Execute; with SyncExecutor they run
        /// synchronously within Fire.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<WebPackSellingState, WebPackStateMachineTrigger> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        public event EventHandler OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        public event EventHandler EnterKeyShow;
        public event EventHandler SuccessDialog;

        public event Action Completed;
        public event Action NewOfferWindowShown;

        public WebPackStateMachine(IExecutor wrapper, WebPackSellingState initial = WebPackSellingState.Initial)
        {
            _wrapper = wrapper;
            // CurrentState must hold the start value before the Stateless instance is created,
            // since the machine takes its state from the accessor below.
            CurrentState = initial;
            _stateMachine = new StateMachine<WebPackSellingState, WebPackStateMachineTrigger>(() => CurrentState,
                s => CurrentState = s);
            // Initial accepts only OfferShow and EnterKeyInstalledShow; with default Stateless
            // handling, any other trigger throws InvalidOperationException.
            _stateMachine.Configure(WebPackSellingState.Initial)
                .Permit(WebPackStateMachineTrigger.OfferShow, WebPackSellingState.Offer)
				.Permit(WebPackStateMachineTrigger.EnterKeyInstalledShow, WebPackSellingState.EnterKeyInstalled);
            // Two entry actions apply here. OfferShow is raised on every entry, and
            // NewOfferWindowShown is raised only when OfferShow is the entering trigger, not when
            // EnterKeyGetKey brings the user back.
            _stateMachine.Configure(WebPackSellingState.Offer)
                .Permit(WebPackStateMachineTrigger.OfferPayPalButtonClicked, WebPackSellingState.OpenPayPalUrl)
                .Permit(WebPackStateMachineTrigger.OfferFastSpringButtonClicked, WebPackSellingState.OpenFastSpringUrl)
                .Permit(WebPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, WebPackSellingState.EnterKey)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow).OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);
            // From the discount offer a close ends the flow, whereas the offer and the main
            // key-entry states send a close here first.
            _stateMachine.Configure(WebPackSellingState.DiscountOffer)
                .Permit(WebPackStateMachineTrigger.OfferPayPalButtonClicked, WebPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(WebPackStateMachineTrigger.OfferFastSpringButtonClicked, WebPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(WebPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, WebPackSellingState.EnterKeyFromDiscount)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);
            // The URL states raise their event only for the button trigger that enters them,
            // reading the IOffer from the first Fire parameter; UrlOpened continues to key entry.
            _stateMachine.Configure(WebPackSellingState.OpenPayPalUrl)
                .Permit(WebPackStateMachineTrigger.UrlOpened, WebPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);
            _stateMachine.Configure(WebPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(WebPackStateMachineTrigger.UrlOpened, WebPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);
            _stateMachine.Configure(WebPackSellingState.OpenFastSpringUrl)
                .Permit(WebPackStateMachineTrigger.UrlOpened, WebPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);
            _stateMachine.Configure(WebPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(WebPackStateMachineTrigger.UrlOpened, WebPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);
            // The Get Key trigger returns to the full offer; in EnterKeyFromDiscount it returns to
            // the discount offer instead.
            _stateMachine.Configure(WebPackSellingState.EnterKey)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.DiscountOffer)
                .Permit(WebPackStateMachineTrigger.EnterKeyTyping, WebPackSellingState.EnterKeyTyping)
                .Permit(WebPackStateMachineTrigger.EnterKeyGetKey, WebPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);
            _stateMachine.Configure(WebPackSellingState.EnterKeyFromDiscount)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Completed)
                .Permit(WebPackStateMachineTrigger.EnterKeyTyping, WebPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(WebPackStateMachineTrigger.EnterKeyGetKey, WebPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);
            // Each repeated EnterKeyTyping re-enters the state and raises EnterKeyTyping again
            // with the new key, so subscribers see every value typed.
            _stateMachine.Configure(WebPackSellingState.EnterKeyTyping)
                .PermitReentry(WebPackStateMachineTrigger.EnterKeyTyping)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.DiscountOffer)
                .Permit(WebPackStateMachineTrigger.EnterKeyAccept, WebPackSellingState.EnterKeyAccept)
                .Permit(WebPackStateMachineTrigger.EnterKeyGetKey, WebPackSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);
            _stateMachine.Configure(WebPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(WebPackStateMachineTrigger.EnterKeyTyping)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Completed)
                .Permit(WebPackStateMachineTrigger.EnterKeyAccept, WebPackSellingState.EnterKeyAccept)
                .Permit(WebPackStateMachineTrigger.EnterKeyGetKey, WebPackSellingState.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);
            // Reached from either typing state; SuccessDialogShow leads to the dialog, and
            // CloseClicked completes the flow directly.
            _stateMachine.Configure(WebPackSellingState.EnterKeyAccept)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Completed)
                .Permit(WebPackStateMachineTrigger.SuccessDialogShow, WebPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);
			// Closing the installed-key screen goes back to Initial directly, skipping Completed
			// and its event.
			_stateMachine.Configure(WebPackSellingState.EnterKeyInstalled)
				.Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Initial)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);
            _stateMachine.Configure(WebPackSellingState.SuccessDialog)
                .Permit(WebPackStateMachineTrigger.CloseClicked, WebPackSellingState.Completed)
                .Permit(WebPackStateMachineTrigger.SuccessDialogOkClicked, WebPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);
            // Its entry action immediately fires CompletedEventFired, so the machine rests in
            // Initial after each finished flow.
            _stateMachine.Configure(WebPackSellingState.Completed)
                .Permit(WebPackStateMachineTrigger.CompletedEventFired, WebPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// The payload argument is unused, so OfferShow needs no parameters.
        /// </summary>
        private void OnNewOfferWindowShow(object parameter)
        {
            _wrapper.Execute(() =>
            {
                NewOfferWindowShown?.Invoke();
            });
        }

        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                // This runs after Completed subscribers return, while the transition into
                // Completed is still running, and moves the machine back to Initial.
                Fire(WebPackStateMachineTrigger.CompletedEventFired);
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
        /// This is the machine's only state storage; the constructor's accessor and mutator read
        /// and write it.
        /// </summary>
        public WebPackSellingState CurrentState { get; private set; }

        /// <summary>
        /// Parameters reach entry actions as one object[]; for example,
        /// Fire(OfferPayPalButtonClicked, offer) hands new object[] { offer } to
        /// OnUrlPayPalOpening, which takes element 0.
        /// </summary>
        public void Fire(WebPackStateMachineTrigger trigger, params object[] parameters)
        {
            var trigerWithParmeters = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(trigerWithParmeters, parameters);
        }

        /// <summary>
        /// Stateless matches OnEntryFrom handlers by the wrapped trigger, so creating a new wrapper
        /// on each call is enough.
        /// </summary>
        private StateMachine<WebPackSellingState, WebPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(WebPackStateMachineTrigger trigger)
        {
            return new StateMachine<WebPackSellingState, WebPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        private void OnUrlFastspringOpening(object param)
        {
            // The cast runs before Execute, so a parameterless or wrongly typed fire throws during
            // Fire, not later inside the executor.
            var offer = (IOffer)((object[]) param)[0];
            _wrapper.Execute(() =>
            {
                UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        private void OnUrlPayPalOpening(object param)
        {
            var offer = (IOffer)((object[]) param)[0];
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

        private void OnDiscountOfferShow()
        {
            _wrapper.Execute(() =>
            {
                DiscountOfferShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnEnterKeyShow()
        {
            _wrapper.Execute(() =>
            {
                EnterKeyShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnEnterKeyTyping(object param)
        {
            // The key must be the first parameter and a string, or the cast throws; null passes
            // through.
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
