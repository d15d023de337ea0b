/*
 * Drives the SuperSpeed pack sale dialog flow as a Stateless machine. Callers Fire triggers such
 * as button clicks, the machine moves between offer, discount, URL-opening, key-entry, success and
 * completed states, and entry actions raise the matching public events. Every event goes through
 * the injected IExecutor, so with SyncExecutor the handlers run inline inside Fire. The state
 * lives in CurrentState, which the machine reads and writes through delegates. Offers and keys
 * travel as the first Fire parameter, and reaching Completed raises Completed and then resets to
 * Initial.
 */
using System;
using System.Windows;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using Stateless;

namespace Monetization.Packs
{
    public class SuperSpeedPackStateMachine : ISuperSpeedPackStateMachine
    {
        /// <summary>
        /// Every event below is raised through this executor, never by calling subscribers
        /// directly.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<SuperSpeedPackSellingState, SuperSpeedPackStateMachineTrigger> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        public event EventHandler OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        public event Action Completed;
        public event Action NewOfferWindowShown;

        /// <summary>
        /// This is the machine's only state storage: Stateless reads and writes it through the
        /// accessor and mutator given in the constructor.
        /// </summary>
        public SuperSpeedPackSellingState CurrentState { get; private set; }

        public SuperSpeedPackStateMachine(IExecutor wrapper, SuperSpeedPackSellingState initial = SuperSpeedPackSellingState.Initial)
        {
            _wrapper = wrapper;
            // This is set before the machine is built, so the accessor's first read sees the
            // chosen start; a non-Initial value begins the flow mid-way.
            CurrentState = initial;
            _stateMachine = new StateMachine<SuperSpeedPackSellingState, SuperSpeedPackStateMachineTrigger>(() => CurrentState,
                s => CurrentState = s);
            // Only these two triggers leave Initial; with default Stateless handling, any other
            // trigger fired here throws InvalidOperationException.
            _stateMachine.Configure(SuperSpeedPackSellingState.Initial)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferShow, SuperSpeedPackSellingState.Offer)
				.Permit(SuperSpeedPackStateMachineTrigger.EnterKeyInstalledShow, SuperSpeedPackSellingState.EnterKeyInstalled);
            // OnOfferShow runs on every entry, including a return through EnterKeyGetKey.
            // OnNewOfferWindowShow runs only when the entering trigger is OfferShow, that is, when
            // coming from Initial. Closing the offer moves to the discount offer instead of
            // ending.
            _stateMachine.Configure(SuperSpeedPackSellingState.Offer)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferPayPalButtonClicked, SuperSpeedPackSellingState.OpenPayPalUrl)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferFastSpringButtonClicked, SuperSpeedPackSellingState.OpenFastSpringUrl)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, SuperSpeedPackSellingState.EnterKey)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow).OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);
            // The FromDiscount states mirror the main branch, but CloseClicked leads to Completed
            // and EnterKeyGetKey returns here, so closing from this branch ends the flow.
            _stateMachine.Configure(SuperSpeedPackSellingState.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferPayPalButtonClicked, SuperSpeedPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferFastSpringButtonClicked, SuperSpeedPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, SuperSpeedPackSellingState.EnterKeyFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);
            // Both PayPal states raise UrlPayPalOpening only when entered through
            // OfferPayPalButtonClicked, whose first Fire parameter must be the IOffer; UrlOpened
            // then moves to key entry in the same branch.
            _stateMachine.Configure(SuperSpeedPackSellingState.OpenPayPalUrl)
                .Permit(SuperSpeedPackStateMachineTrigger.UrlOpened, SuperSpeedPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);
            _stateMachine.Configure(SuperSpeedPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.UrlOpened, SuperSpeedPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);
            _stateMachine.Configure(SuperSpeedPackSellingState.OpenFastSpringUrl)
                .Permit(SuperSpeedPackStateMachineTrigger.UrlOpened, SuperSpeedPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);
            _stateMachine.Configure(SuperSpeedPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.UrlOpened, SuperSpeedPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKey)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyTyping, SuperSpeedPackSellingState.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyGetKey, SuperSpeedPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKeyFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Completed)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyTyping, SuperSpeedPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyGetKey, SuperSpeedPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);
            // PermitReentry makes each further EnterKeyTyping exit and re-enter this state.
            // OnEnterKeyTyping therefore raises EnterKeyTyping with the latest key on every such
            // fire, as well as on the first one from EnterKey.
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKeyTyping)
                .PermitReentry(SuperSpeedPackStateMachineTrigger.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyAccept, SuperSpeedPackSellingState.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyGetKey, SuperSpeedPackSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(SuperSpeedPackStateMachineTrigger.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Completed)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyAccept, SuperSpeedPackSellingState.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTrigger.EnterKeyGetKey, SuperSpeedPackSellingState.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);
            // Both typing states converge here. CloseClicked completes without the success dialog,
            // while SuccessDialogShow shows it first.
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Completed)
                .Permit(SuperSpeedPackStateMachineTrigger.SuccessDialogShow, SuperSpeedPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);
            // Closing this screen returns straight to Initial without passing Completed, so the
            // Completed event is not raised on this path.
            _stateMachine.Configure(SuperSpeedPackSellingState.EnterKeyInstalled)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);
            _stateMachine.Configure(SuperSpeedPackSellingState.SuccessDialog)
                .Permit(SuperSpeedPackStateMachineTrigger.CloseClicked, SuperSpeedPackSellingState.Completed)
                .Permit(SuperSpeedPackStateMachineTrigger.SuccessDialogOkClicked, SuperSpeedPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);
            // Completed is transient: its entry action fires CompletedEventFired, which returns to
            // Initial so the same instance can run the flow again.
            _stateMachine.Configure(SuperSpeedPackSellingState.Completed)
                .Permit(SuperSpeedPackStateMachineTrigger.CompletedEventFired, SuperSpeedPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// The payload array is ignored, so OfferShow may be fired with no parameters.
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
                // Subscribers run while CurrentState is still Completed; the reset below happens
                // after they return and is nested inside the entry into Completed.
                Completed?.Invoke();
                Fire(SuperSpeedPackStateMachineTrigger.CompletedEventFired);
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
        /// The params array is handed to Stateless as one object argument, so every entry action
        /// receives the whole array and reads index 0. For example, Fire(EnterKeyTyping, "ABC")
        /// passes new object[] { "ABC" }, and OnEnterKeyTyping casts it back to get "ABC".
        /// </summary>
        public void Fire(SuperSpeedPackStateMachineTrigger trigger, params object[] parameters)
        {
            var trigerWithParmeters = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(trigerWithParmeters, parameters);
        }

        /// <summary>
        /// A fresh wrapper per call works because Stateless matches entry actions by the wrapped
        /// trigger value; the object type lets any payload array through.
        /// </summary>
        private StateMachine<SuperSpeedPackSellingState, SuperSpeedPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(SuperSpeedPackStateMachineTrigger trigger)
        {
            return new StateMachine<SuperSpeedPackSellingState, SuperSpeedPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        private void OnUrlFastspringOpening(object param)
        {
            // The cast happens before Execute, so a wrong payload throws inside Fire:
            // IndexOutOfRangeException for a parameterless fire, InvalidCastException for a
            // non-IOffer.
            var offer = (IOffer) ((object[]) param)[0];
            _wrapper.Execute(() =>
            {
                UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        private void OnUrlPayPalOpening(object param)
        {
            var offer = (IOffer) ((object[]) param)[0];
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
            // The first parameter must be a string; a null one casts to null and reaches
            // KeyChangedEventArgs as is.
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
