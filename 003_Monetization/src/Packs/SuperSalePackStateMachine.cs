/*
 * Runs the super sale pack selling flow as a Stateless state machine: callers push triggers in
 * through Fire, and entering a state raises a matching event through _wrapper. There is no
 * discount step, so closing the offer or the key screens goes straight to Completed. From the
 * typing state, EnterKeyGetFreeKey opens a referral URL, and OpenedReferalUrl returns to typing.
 * Trigger arguments travel as one object array that the entry handlers unpack. Reaching Completed
 * raises Completed and resets the machine to Initial.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs
{
    public class SuperSalePackStateMachine : ISuperSalePackStateMachine
    {
        /// <summary>
        /// Every event in this class is raised inside _wrapper.Execute rather than directly from
        /// the state machine callbacks.
        /// </summary>
        private readonly IExecutor _wrapper;
        /// <summary>
        /// Reads and writes CurrentState through the accessor and mutator given to its constructor.
        /// </summary>
        private StateMachine<SuperSalePackSellingState, SuperSalePackStateMachineTrigger> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler OfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        public event EventHandler<KeyChangedEventArgs> ReferalUrlOpening;
        public event Action Completed;
        public event Action NewOfferWindowShown;

        /// <summary>
        /// Backing store for the machine's state; after the constructor sets it, only Stateless
        /// changes it on transitions.
        /// </summary>
        public SuperSalePackSellingState CurrentState { get; private set; }

        /// <summary>
        /// initial has no default here, so callers must choose the starting state; construction
        /// runs no entry action for it.
        /// </summary>
        public SuperSalePackStateMachine(IExecutor wrapper, SuperSalePackSellingState initial)
        {
            _wrapper = wrapper;
            CurrentState = initial;
            _stateMachine = new StateMachine<SuperSalePackSellingState, SuperSalePackStateMachineTrigger>(() => CurrentState, s => CurrentState = s);
            // Initial permits only these two triggers; any other trigger fired here makes
            // Stateless throw.
            _stateMachine.Configure(SuperSalePackSellingState.Initial)
                .Permit(SuperSalePackStateMachineTrigger.OfferShow, SuperSalePackSellingState.Offer)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyInstalledShow, SuperSalePackSellingState.EnterKeyInstalled);

            // OfferShow is raised on every entry to Offer, including a return through
            // EnterKeyGetKey, but NewOfferWindowShown only on entry by the OfferShow trigger.
            // Close ends the flow directly.
            _stateMachine.Configure(SuperSalePackSellingState.Offer)
                .Permit(SuperSalePackStateMachineTrigger.OfferPayPalButtonClicked, SuperSalePackSellingState.OpenPayPalUrl)
                .Permit(SuperSalePackStateMachineTrigger.OfferFastSpringButtonClicked, SuperSalePackSellingState.OpenFastSpringUrl)
                .Permit(SuperSalePackStateMachineTrigger.OfferAlreadyHaveKeyClicked, SuperSalePackSellingState.EnterKey)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Completed)
                .OnEntry(OnOfferShow)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

            // The entry handler reads an IOffer from the first trigger argument, so
            // OfferPayPalButtonClicked must be fired with one; UrlOpened then moves on to key
            // entry.
            _stateMachine.Configure(SuperSalePackSellingState.OpenPayPalUrl)
                .Permit(SuperSalePackStateMachineTrigger.UrlOpened, SuperSalePackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Mirrors the PayPal path and needs the same IOffer argument.
            _stateMachine.Configure(SuperSalePackSellingState.OpenFastSpringUrl)
                .Permit(SuperSalePackStateMachineTrigger.UrlOpened, SuperSalePackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Raises EnterKeyShow on each entry; Close completes the flow, and EnterKeyGetKey goes
            // back to Offer.
            _stateMachine.Configure(SuperSalePackSellingState.EnterKey)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Completed)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyTyping, SuperSalePackSellingState.EnterKeyTyping)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyGetKey, SuperSalePackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry makes each further EnterKeyTyping trigger re-enter this state and
            // raise the event with the new string. EnterKeyGetFreeKey must carry a string, which
            // is handed on to ReferalUrlOpening.
            _stateMachine.Configure(SuperSalePackSellingState.EnterKeyTyping)
                .PermitReentry(SuperSalePackStateMachineTrigger.EnterKeyTyping)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Completed)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyAccept, SuperSalePackSellingState.EnterKeyAccept)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyGetKey, SuperSalePackSellingState.Offer)
                .Permit(SuperSalePackStateMachineTrigger.EnterKeyGetFreeKey, SuperSalePackSellingState.OpenReferalUrl)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Returning through OpenedReferalUrl re-enters EnterKeyTyping without raising
            // EnterKeyTyping, because that handler is bound only to the EnterKeyTyping trigger.
            _stateMachine.Configure(SuperSalePackSellingState.OpenReferalUrl)
                .Permit(SuperSalePackStateMachineTrigger.OpenedReferalUrl, SuperSalePackSellingState.EnterKeyTyping)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.EnterKeyGetFreeKey), OnReferalUrlOpening);

            // Entered only from EnterKeyTyping, with the accepted key string as the argument; both
            // Close and the success dialog lead on to Completed.
            _stateMachine.Configure(SuperSalePackSellingState.EnterKeyAccept)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Completed)
                .Permit(SuperSalePackStateMachineTrigger.SuccessDialogShow, SuperSalePackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Entered only from Initial; Close returns straight to Initial, so Completed is not
            // raised on this path.
            _stateMachine.Configure(SuperSalePackSellingState.EnterKeyInstalled)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSalePackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // OK and Close both finish the flow.
            _stateMachine.Configure(SuperSalePackSellingState.SuccessDialog)
                .Permit(SuperSalePackStateMachineTrigger.CloseClicked, SuperSalePackSellingState.Completed)
                .Permit(SuperSalePackStateMachineTrigger.SuccessDialogOkClicked, SuperSalePackSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // Entering Completed raises Completed and fires CompletedEventFired, which brings the
            // machine back to Initial for another run.
            _stateMachine.Configure(SuperSalePackSellingState.Completed)
                .Permit(SuperSalePackStateMachineTrigger.CompletedEventFired, SuperSalePackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Passes the whole params array as the single object argument. For example,
        /// Fire(EnterKeyGetFreeKey, "AB") gives the entry handler object[] { "AB" }, and the
        /// handler reads index 0.
        /// </summary>
        public void Fire(SuperSalePackStateMachineTrigger trigger, params object[] parameters)
        {
            var parametrizedTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametrizedTrigger, parameters);
        }

        /// <summary>
        /// The argument is not read, so OfferShow may be fired without arguments.
        /// </summary>
        private void OnNewOfferWindowShow(object parameter)
        {
            _wrapper.Execute(() =>
            {
                NewOfferWindowShown?.Invoke();
            });
        }

        /// <summary>
        /// When _wrapper runs the action at once, Stateless's default queued mode processes
        /// CompletedEventFired after the transition into Completed ends.
        /// </summary>
        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(SuperSalePackStateMachineTrigger.CompletedEventFired);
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
        /// A fresh wrapper per call is enough, because Fire and OnEntryFrom match on the wrapped
        /// trigger value.
        /// </summary>
        private StateMachine<SuperSalePackSellingState, SuperSalePackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(SuperSalePackStateMachineTrigger trigger)
        {
            return new StateMachine<SuperSalePackSellingState, SuperSalePackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        /// <summary>
        /// Casts the first array element to IOffer before Execute, so a wrong or missing argument
        /// fails here.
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
        /// The text is read before Execute, so each re-entry raises the event with its own value.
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
        /// <summary>
        /// The string given with EnterKeyGetFreeKey is passed on unchanged in the event arguments.
        /// </summary>
        private void OnReferalUrlOpening(object param)
        {
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                ReferalUrlOpening?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }
    }
}
