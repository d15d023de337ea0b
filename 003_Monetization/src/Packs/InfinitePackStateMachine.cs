/*
 * Runs the infinite pack sale flow as a Stateless state machine that keeps its state in
 * CurrentState, so the machine reads and writes that property instead of holding its own copy.
 * Callers drive it only through Fire, which turns every trigger into a one-argument trigger and
 * passes the whole parameter array as that one argument. The entry actions of the payment and key
 * states take the first element of that array. Entering a state raises the matching public event
 * through the executor. Reaching Completed raises Completed, then fires CompletedEventFired, which
 * returns the machine to Initial for the next run.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs
{
    /// <summary>
    /// Infinite pack flow: the audio-duration barrier comes first, then a single offer without a
    /// discount step, so closing the barrier or the offer completes the flow.
    /// </summary>
    public class InfinitePackStateMachine : IInfinitePackStateMachine
    {
        /// <summary>
        /// Barrier can be entered only from Initial. Completed can be left only by
        /// CompletedEventFired, which its own entry action fires.
        /// </summary>
        public enum State
        {
            Initial,
            Barrier,
            Offer,
            OpenPayPalUrl,
            OpenFastSpringUrl,
            EnterKey,
            EnterKeyTyping,
            EnterKeyAccept,
            EnterKeyInstalled,
            SuccessDialog,
            Completed
        }

        /// <summary>
        /// Every event below is raised inside a call to this executor, not directly from the state
        /// machine's entry actions.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<State, InfinitePackStateMachineTrigger> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler OfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler BarrierShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event Action Completed;

        /// <summary>
        /// Backing store for the machine's state. After construction, only triggers fired through
        /// Fire move it.
        /// </summary>
        public State CurrentState { get; private set; }

        /// <summary>
        /// The machine starts in the given state without running that state's entry action, so no
        /// event is raised until the first trigger moves it.
        /// </summary>
        public InfinitePackStateMachine(IExecutor wrapper, State initial)
        {
            _wrapper = wrapper;
            CurrentState = initial;
            _stateMachine = new StateMachine<State, InfinitePackStateMachineTrigger>(() => CurrentState, s => CurrentState = s);

            // From Initial a run can start at the barrier, go straight to the offer, or show a key
            // that is already installed.
            _stateMachine.Configure(State.Initial)
                .Permit(InfinitePackStateMachineTrigger.BarrierShow, State.Barrier)
                .Permit(InfinitePackStateMachineTrigger.OfferShow, State.Offer)
                .Permit(InfinitePackStateMachineTrigger.EnterKeyInstalledShow, State.EnterKeyInstalled);

            // Accepting the barrier leads to the offer; closing it ends the flow.
            _stateMachine.Configure(State.Barrier)
                .Permit(InfinitePackStateMachineTrigger.OfferShow, State.Offer)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .OnEntry(OnBarrierShow);

            // Both payment buttons lead to a URL state. The already-have-key button skips payment
            // and goes to key entry.
            _stateMachine.Configure(State.Offer)
                .Permit(InfinitePackStateMachineTrigger.OfferPayPalButtonClicked, State.OpenPayPalUrl)
                .Permit(InfinitePackStateMachineTrigger.OfferFastSpringButtonClicked, State.OpenFastSpringUrl)
                .Permit(InfinitePackStateMachineTrigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .OnEntry(OnOfferShow);

            // This entry action runs only when the state is entered by OfferPayPalButtonClicked,
            // which must carry the IOffer as its first parameter. With no parameters, the index in
            // OnUrlPayPalOpening throws. This state permits only UrlOpened, so a close fired here
            // is rejected.
            _stateMachine.Configure(State.OpenPayPalUrl)
                .Permit(InfinitePackStateMachineTrigger.UrlOpened, State.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(InfinitePackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Works like the PayPal path, but raises UrlFastspringOpening.
            _stateMachine.Configure(State.OpenFastSpringUrl)
                .Permit(InfinitePackStateMachineTrigger.UrlOpened, State.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(InfinitePackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // The first key change moves to EnterKeyTyping. EnterKeyGetKey goes back to the offer
            // so the user can buy a key.
            _stateMachine.Configure(State.EnterKey)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .Permit(InfinitePackStateMachineTrigger.EnterKeyKeyChanged, State.EnterKeyTyping)
                .Permit(InfinitePackStateMachineTrigger.EnterKeyGetKey, State.Offer)
                .OnEntry(OnEnterKeyShow);

            // Reentry on each key change raises EnterKeyTyping with the new key.
            _stateMachine.Configure(State.EnterKeyTyping)
                .PermitReentry(InfinitePackStateMachineTrigger.EnterKeyKeyChanged)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .Permit(InfinitePackStateMachineTrigger.EnterKeyAccept, State.EnterKeyAccept)
                .Permit(InfinitePackStateMachineTrigger.EnterKeyGetKey, State.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(InfinitePackStateMachineTrigger.EnterKeyKeyChanged), OnEnterKeyTyping);

            // EnterKeyAccept must be fired with the key string. The state then waits for
            // SuccessDialogShow or a close.
            _stateMachine.Configure(State.EnterKeyAccept)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .Permit(InfinitePackStateMachineTrigger.SuccessDialogShow, State.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(InfinitePackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Closing the installed-key view goes straight back to Initial. This path never passes
            // Completed, so Completed is not raised.
            _stateMachine.Configure(State.EnterKeyInstalled)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(InfinitePackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // Either button on the success dialog ends the flow.
            _stateMachine.Configure(State.SuccessDialog)
                .Permit(InfinitePackStateMachineTrigger.CloseClicked, State.Completed)
                .Permit(InfinitePackStateMachineTrigger.SuccessDialogOkClicked, State.Completed)
                .OnEntry(OnSuccessDialog);

            // Only CompletedEventFired leaves this state. Stateless rejects any other trigger here
            // by throwing InvalidOperationException.
            _stateMachine.Configure(State.Completed)
                .Permit(InfinitePackStateMachineTrigger.CompletedEventFired, State.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Every trigger, with or without data, goes through the parameterized overload, and the
        /// params array itself is the single object argument. OnEntry actions ignore it, and
        /// OnEntryFrom actions receive it as object. Example: Fire(EnterKeyKeyChanged, "ABC")
        /// reaches OnEnterKeyTyping with an object[] of length one holding "ABC".
        /// </summary>
        public void Fire(InfinitePackStateMachineTrigger trigger, params object[] parameters)
        {
            var parametrizedTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametrizedTrigger, parameters);
        }

        /// <summary>
        /// A new wrapper on each call is enough, because entry actions are matched by the trigger
        /// value, not by the wrapper instance.
        /// </summary>
        private StateMachine<State, InfinitePackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(InfinitePackStateMachineTrigger trigger)
        {
            return new StateMachine<State, InfinitePackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                // Fired only after subscribers have been told, so the same machine instance can
                // run the flow again from Initial.
                Fire(InfinitePackStateMachineTrigger.CompletedEventFired);
            });
        }

        private void OnBarrierShow()
        {
            _wrapper.Execute(() =>
            {
                BarrierShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnSuccessDialog()
        {
            _wrapper.Execute(() =>
            {
                SuccessDialog?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnUrlFastspringOpening(object param)
        {
            // param is the object[] passed to Fire. Its first element must be an IOffer, or the
            // cast throws.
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

        private void OnEnterKeyTyping(object param)
        {
            // The first parameter must be a string. A null key passes through to the event args as
            // null.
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
            // The key comes from the parameters fired with EnterKeyInstalledShow, which is
            // permitted only from Initial.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }
    }
}
