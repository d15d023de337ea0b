/*
 * Runs the subtitles pack selling flow as a Stateless state machine: callers push triggers in
 * through Fire, and entering a state raises a matching event through _wrapper for subscribers to
 * act on. Closing the first offer leads to a discount offer. Each payment, key-entry and typing
 * state has a FromDiscount twin, so that closing inside the discount branch ends the flow instead
 * of showing the discount again. Trigger arguments travel as one object array that the entry
 * handlers unpack. Reaching Completed raises Completed and puts the machine back to Initial.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using Stateless;

namespace Monetization.Packs
{
    public class SubtitlesPackStateMachine : ISubtitlesPackStateMachine
    {
        /// <summary>
        /// Every event in this class is raised inside _wrapper.Execute, never directly from the
        /// state machine callbacks.
        /// </summary>
        private readonly IExecutor _wrapper;
        /// <summary>
        /// Reads and writes CurrentState through the accessor and mutator given to its constructor,
        /// so CurrentState always shows the machine's state.
        /// </summary>
        private readonly StateMachine<SubtitlesPackSellingState, SubtitlesPackStateMachineTrigger> _stateMachine;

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
        /// Backing store for the machine's state; after the constructor sets the starting value,
        /// only Stateless changes it on transitions.
        /// </summary>
        public SubtitlesPackSellingState CurrentState { get; private set; }

        /// <summary>
        /// initial lets the flow start in any state, for example SuccessDialog; building the
        /// machine runs no entry action for that starting state.
        /// </summary>
        public SubtitlesPackStateMachine(IExecutor wrapper, SubtitlesPackSellingState initial = SubtitlesPackSellingState.Initial)
        {
            _wrapper = wrapper;
            CurrentState = initial;
            _stateMachine = new StateMachine<SubtitlesPackSellingState, SubtitlesPackStateMachineTrigger>(() => CurrentState, s => CurrentState = s);

            // Initial permits only these two triggers; firing any other trigger here makes
            // Stateless throw for an unpermitted transition.
            _stateMachine.Configure(SubtitlesPackSellingState.Initial)
                .Permit(SubtitlesPackStateMachineTrigger.OfferShow, SubtitlesPackSellingState.Offer)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyInstalledShow, SubtitlesPackSellingState.EnterKeyInstalled);

            // Offer raises OfferShow on every entry, including a return from EnterKey through
            // EnterKeyGetKey. It raises NewOfferWindowShown only when entered by the OfferShow
            // trigger. Close here does not end the flow: it moves to DiscountOffer.
            _stateMachine.Configure(SubtitlesPackSellingState.Offer)
                .Permit(SubtitlesPackStateMachineTrigger.OfferPayPalButtonClicked, SubtitlesPackSellingState.OpenPayPalUrl)
                .Permit(SubtitlesPackStateMachineTrigger.OfferFastSpringButtonClicked, SubtitlesPackSellingState.OpenFastSpringUrl)
                .Permit(SubtitlesPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, SubtitlesPackSellingState.EnterKey)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

            // DiscountOffer routes to the FromDiscount twins of the payment and key states, and
            // its Close is the one that reaches Completed.
            _stateMachine.Configure(SubtitlesPackSellingState.DiscountOffer)
                .Permit(SubtitlesPackStateMachineTrigger.OfferPayPalButtonClicked, SubtitlesPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.OfferFastSpringButtonClicked, SubtitlesPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, SubtitlesPackSellingState.EnterKeyFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);

            // The PayPal entry handler reads the offer from the trigger's first argument, so
            // OfferPayPalButtonClicked must be fired with an IOffer; with no arguments the index 0
            // lookup fails. Once UrlOpened is fired, the key entry screen follows.
            _stateMachine.Configure(SubtitlesPackSellingState.OpenPayPalUrl)
                .Permit(SubtitlesPackStateMachineTrigger.UrlOpened, SubtitlesPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Same as OpenPayPalUrl, but UrlOpened leads to EnterKeyFromDiscount so the rest of
            // the flow stays in the discount branch.
            _stateMachine.Configure(SubtitlesPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.UrlOpened, SubtitlesPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);
            

            // The FastSpring path mirrors the PayPal one and needs the same IOffer argument.
            _stateMachine.Configure(SubtitlesPackSellingState.OpenFastSpringUrl)
                .Permit(SubtitlesPackStateMachineTrigger.UrlOpened, SubtitlesPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            _stateMachine.Configure(SubtitlesPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.UrlOpened, SubtitlesPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Raises EnterKeyShow on each entry, whether it comes from Offer or after a URL was
            // opened. Close goes to DiscountOffer, and EnterKeyGetKey goes back to Offer.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKey)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.DiscountOffer)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyTyping, SubtitlesPackSellingState.EnterKeyTyping)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyGetKey, SubtitlesPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            // Discount-branch copy of EnterKey: Close completes the flow, and EnterKeyGetKey
            // returns to DiscountOffer rather than Offer.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKeyFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Completed)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyTyping, SubtitlesPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyGetKey, SubtitlesPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry lets each further EnterKeyTyping trigger re-enter this state, so every
            // firing with the current text raises EnterKeyTyping again with that text. The
            // argument must be a string or the cast in the handler fails.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKeyTyping)
                .PermitReentry(SubtitlesPackStateMachineTrigger.EnterKeyTyping)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.DiscountOffer)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyAccept, SubtitlesPackSellingState.EnterKeyAccept)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyGetKey, SubtitlesPackSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Discount twin of EnterKeyTyping; EnterKeyAccept joins both branches into the one
            // shared EnterKeyAccept state.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(SubtitlesPackStateMachineTrigger.EnterKeyTyping)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Completed)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyAccept, SubtitlesPackSellingState.EnterKeyAccept)
                .Permit(SubtitlesPackStateMachineTrigger.EnterKeyGetKey, SubtitlesPackSellingState.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Entered only from the typing states, with the accepted key string as the argument;
            // from here both Close and the success dialog lead on to Completed.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKeyAccept)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Completed)
                .Permit(SubtitlesPackStateMachineTrigger.SuccessDialogShow, SubtitlesPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Entered only from Initial; Close returns straight to Initial, so Completed is not
            // raised on this path.
            _stateMachine.Configure(SubtitlesPackSellingState.EnterKeyInstalled)
               .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Initial)
               .OnEntryFrom(WrapTriggerWithParameters(SubtitlesPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // OK and Close both finish the flow.
            _stateMachine.Configure(SubtitlesPackSellingState.SuccessDialog)
                .Permit(SubtitlesPackStateMachineTrigger.CloseClicked, SubtitlesPackSellingState.Completed)
                .Permit(SubtitlesPackStateMachineTrigger.SuccessDialogOkClicked, SubtitlesPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // Entering Completed raises Completed and then fires CompletedEventFired, which takes
            // the machine back to Initial so the flow can run again.
            _stateMachine.Configure(SubtitlesPackSellingState.Completed)
                .Permit(SubtitlesPackStateMachineTrigger.CompletedEventFired, SubtitlesPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// The trigger argument is not read, so OfferShow may be fired without arguments.
        /// </summary>
        private void OnNewOfferWindowShow(object parameter)
        {
            _wrapper.Execute(() =>
            {
                NewOfferWindowShown?.Invoke();
            });
        }

        /// <summary>
        /// Fire runs from inside an entry action. When _wrapper runs the action at once,
        /// Stateless's default queued firing mode processes CompletedEventFired after the
        /// transition into Completed has finished.
        /// </summary>
        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(SubtitlesPackStateMachineTrigger.CompletedEventFired);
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
        /// Wraps every trigger as a one-argument trigger and passes the whole params array as that
        /// one argument. For example, Fire(EnterKeyTyping, "AB") hands the entry handler object[] {
        /// "AB" }, which is why the handlers cast to object[] and take index 0. A call with no
        /// extra arguments passes an empty array.
        /// </summary>
        public void Fire(SubtitlesPackStateMachineTrigger trigger, params object[] parameters)
        {
            var parametrizedTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametrizedTrigger, parameters);
        }


        /// <summary>
        /// A new wrapper is built on each call; OnEntryFrom and Fire match on the wrapped trigger
        /// value, so separate instances for the same trigger line up.
        /// </summary>
        private StateMachine<SubtitlesPackSellingState, SubtitlesPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(
            SubtitlesPackStateMachineTrigger trigger)
        {
            return new StateMachine<SubtitlesPackSellingState, SubtitlesPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        /// <summary>
        /// Casts the first array element to IOffer before calling Execute, so a wrong or missing
        /// argument fails here and not inside the wrapped action.
        /// </summary>
        private void OnUrlFastspringOpening(object param)
        {
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }


        /// <summary>
        /// Same unpacking as the FastSpring handler, feeding the PayPal event.
        /// </summary>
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

        /// <summary>
        /// The typed text is taken from the first argument before Execute, so each re-entry raises
        /// the event with its own value.
        /// </summary>
        private void OnEnterKeyTyping(object param)
        {
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
            });

        }

        /// <summary>
        /// The accepted key arrives as the first argument of the EnterKeyAccept trigger.
        /// </summary>
        private void OnEnterKeyAccept(object param)
        {
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// The installed key comes with the EnterKeyInstalledShow trigger fired from Initial.
        /// </summary>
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
