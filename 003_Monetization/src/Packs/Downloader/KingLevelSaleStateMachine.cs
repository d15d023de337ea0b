/*
 * Runs the King level purchase flow as a Stateless machine. Callers push UI actions in through
 * Fire, and the machine answers by raising the matching interface event when it enters a state.
 * Payment clicks lead to opening a URL and then to the key dialog. From the key dialog the user
 * can type, accept and see a success dialog, or go back to the offer. Every event goes out through
 * the injected IExecutor. Entering Completed fires CompletedEventFired, which puts the machine
 * back in Initial for the next run.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.Downloader
{
    /// <summary>
    /// King level flow: a single offer without a discount step. Closing the offer declines it,
    /// raising OfferDeclined before the flow completes.
    /// </summary>
    public class KingLevelSaleStateMachine : IKingLevelSaleStateMachine
    {
        /// <summary>
        /// Every interface event is raised inside _wrapper.Execute, not directly. Handler arguments
        /// such as the offer or key are pulled out before the call.
        /// </summary>
        private readonly IExecutor _wrapper;
        /// <summary>
        /// The machine keeps no state of its own. It reads and writes CurrentState through the two
        /// lambdas passed in the constructor, which is why CurrentState is set to Initial before
        /// the machine is built.
        /// </summary>
        private readonly StateMachine<KingLevelSellingState, KingLevelStateMachineTrigger> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler OfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event Action Completed;
        public event Action OfferDeclined;

        public KingLevelSellingState CurrentState { get; private set; }

        public KingLevelSaleStateMachine(IExecutor wrapper)
        {
            _wrapper = wrapper;
            CurrentState = KingLevelSellingState.Initial;
            _stateMachine = new StateMachine<KingLevelSellingState, KingLevelStateMachineTrigger>(() => CurrentState, s => CurrentState = s);

            // Initial has no entry action, so returning here raises nothing. It offers two ways
            // in: the offer flow, or the installed-key dialog.
            _stateMachine.Configure(KingLevelSellingState.Initial)
                .Permit(KingLevelStateMachineTrigger.OfferShow, KingLevelSellingState.Offer)
                .Permit(KingLevelStateMachineTrigger.EnterKeyInstalledShow, KingLevelSellingState.EnterKeyInstalled);

            // Offer is entered both from Initial and from the key dialog through EnterKeyGetKey,
            // and OnEntry raises OfferShow in either case. Closing goes straight to Completed.
            _stateMachine.Configure(KingLevelSellingState.Offer)
                .Permit(KingLevelStateMachineTrigger.OfferPayPalButtonClicked, KingLevelSellingState.OpenPayPalUrl)
                .Permit(KingLevelStateMachineTrigger.OfferFastSpringButtonClicked, KingLevelSellingState.OpenFastSpringUrl)
                .Permit(KingLevelStateMachineTrigger.OfferAlreadyHaveKeyClicked, KingLevelSellingState.EnterKey)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Completed)
                .OnEntry(OnOfferShow)
                .OnExit(transition =>
                {
                    // The exit action runs for every trigger that leaves Offer. Only a close
                    // counts as a decline; payment clicks and "already have key" raise nothing
                    // here. Because exit runs before the entry into Completed, OfferDeclined comes
                    // before Completed.
                    if (transition.Trigger == KingLevelStateMachineTrigger.CloseClicked)
                    {
                        OnOfferDeclined();
                    }
                });

            // The entry handler reads the offer from the first argument of
            // OfferPayPalButtonClicked. The flow then waits in this state until the caller fires
            // UrlOpened.
            _stateMachine.Configure(KingLevelSellingState.OpenPayPalUrl)
                .Permit(KingLevelStateMachineTrigger.UrlOpened, KingLevelSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(KingLevelStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            _stateMachine.Configure(KingLevelSellingState.OpenFastSpringUrl)
                .Permit(KingLevelStateMachineTrigger.UrlOpened, KingLevelSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(KingLevelStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Closing the key dialog ends the flow without OfferDeclined, since only leaving Offer
            // raises it. EnterKeyGetKey returns to Offer, which raises OfferShow again.
            _stateMachine.Configure(KingLevelSellingState.EnterKey)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Completed)
                .Permit(KingLevelStateMachineTrigger.EnterKeyTyping, KingLevelSellingState.EnterKeyTyping)
                .Permit(KingLevelStateMachineTrigger.EnterKeyGetKey, KingLevelSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            // Reentry on each key change raises EnterKeyTyping with the new key.
            _stateMachine.Configure(KingLevelSellingState.EnterKeyTyping)
                .PermitReentry(KingLevelStateMachineTrigger.EnterKeyTyping)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Completed)
                .Permit(KingLevelStateMachineTrigger.EnterKeyAccept, KingLevelSellingState.EnterKeyAccept)
                .Permit(KingLevelStateMachineTrigger.EnterKeyGetKey, KingLevelSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(KingLevelStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // EnterKeyAccept has no way back to typing: it leads either to the success dialog or,
            // on close, to Completed.
            _stateMachine.Configure(KingLevelSellingState.EnterKeyAccept)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Completed)
                .Permit(KingLevelStateMachineTrigger.SuccessDialogShow, KingLevelSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(KingLevelStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Closing the installed-key dialog returns to Initial rather than Completed, so
            // Completed is not raised for this path.
            _stateMachine.Configure(KingLevelSellingState.EnterKeyInstalled)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(KingLevelStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            _stateMachine.Configure(KingLevelSellingState.SuccessDialog)
                .Permit(KingLevelStateMachineTrigger.CloseClicked, KingLevelSellingState.Completed)
                .Permit(KingLevelStateMachineTrigger.SuccessDialogOkClicked, KingLevelSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // Completed permits only CompletedEventFired, and OnCompleted fires that trigger
            // itself.
            _stateMachine.Configure(KingLevelSellingState.Completed)
                .Permit(KingLevelStateMachineTrigger.CompletedEventFired, KingLevelSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Every trigger is wrapped as a one-argument trigger, and the whole params array is passed
        /// as that single argument. For example, Fire(EnterKeyTyping, "AB12") delivers new object[]
        /// { "AB12" } to OnEnterKeyTyping, which reads element 0. A trigger not permitted in the
        /// current state makes Stateless throw InvalidOperationException under its default
        /// handling.
        /// </summary>
        public void Fire(KingLevelStateMachineTrigger trigger, params object[] parameters)
        {
            var parametrizedTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametrizedTrigger, parameters);
        }

        /// <summary>
        /// Each call creates a new wrapper object. It still matches the ones given to OnEntryFrom,
        /// because Stateless compares the trigger value, not the wrapper instance.
        /// </summary>
        private StateMachine<KingLevelSellingState, KingLevelStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(KingLevelStateMachineTrigger trigger)
        {
            return new StateMachine<KingLevelSellingState, KingLevelStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                // Completed handlers run first. Firing CompletedEventFired afterwards returns the
                // machine to Initial, where OfferShow and EnterKeyInstalledShow are permitted
                // again.
                Completed?.Invoke();
                Fire(KingLevelStateMachineTrigger.CompletedEventFired);
            });
        }

        private void OnOfferDeclined()
        {
            _wrapper.Execute(() =>
            {
                OfferDeclined?.Invoke();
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
            // The first argument must be an IOffer. An empty argument list throws
            // IndexOutOfRangeException, and a value of another type throws InvalidCastException.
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
            // The first argument must be the key string. The same holds for the accept and
            // installed-key handlers below.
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
