/*
 * Runs the MP3 pack purchase dialogs as a Stateless state machine whose state is kept in the
 * CurrentState property. Callers report user actions through Fire, optionally with arguments. Each
 * permitted transition runs entry actions that unwrap those arguments and raise a public event
 * through the injected executor, and the UI listens to these events to show windows or open
 * payment pages. The flow goes from an offer, through payment or key entry, to a success dialog,
 * and closing the offer leads to a discount branch. After raising Completed the machine resets
 * itself to Initial.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using Stateless;

namespace Monetization.Packs
{
    public class Mp3PackStateMachine : IMp3PackStateMachine
    {
        /// <summary>
        /// Every public event is raised through this executor; how it runs the callback is up to
        /// the injected implementation.
        /// </summary>
        private readonly IExecutor _wrapper;

        /// <summary>
        /// Holds no state of its own: it reads and writes CurrentState through the two delegates
        /// passed in the constructor.
        /// </summary>
        private readonly StateMachine<Mp3PackSellingState, Mp3PackStateMachineTrigger> _stateMachine;

        /// <summary>
        /// The initial argument lets a caller start part way through the flow. No entry action runs
        /// for that state, so no event is raised until the first Fire.
        /// </summary>
        public Mp3PackStateMachine(IExecutor wrapper, Mp3PackSellingState initial = Mp3PackSellingState.Initial)
        {
            _wrapper = wrapper;

            CurrentState = initial;

            // External state storage, so the machine and the public CurrentState property can
            // never disagree.
            _stateMachine = new StateMachine<Mp3PackSellingState, Mp3PackStateMachineTrigger>(
                () => CurrentState,
                s => CurrentState = s);

            // Only two ways out of Initial: OfferShow starts a purchase cycle and
            // EnterKeyInstalledShow shows an installed key. Any other trigger throws
            // InvalidOperationException, which is the Stateless default for a trigger that is not
            // permitted.
            _stateMachine.Configure(Mp3PackSellingState.Initial)
                .Permit(Mp3PackStateMachineTrigger.OfferShow, Mp3PackSellingState.Offer)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyInstalledShow, Mp3PackSellingState.EnterKeyInstalled);

            // OnEntry runs on every arrival at Offer, including returns from key entry through
            // EnterKeyGetKey. NewOfferWindowShown is bound to OfferShow alone, so it fires only
            // for a fresh window opened from Initial. Closing does not end the flow here but
            // diverts it to DiscountOffer.
            _stateMachine.Configure(Mp3PackSellingState.Offer)
                .Permit(Mp3PackStateMachineTrigger.OfferPayPalButtonClicked, Mp3PackSellingState.OpenPayPalUrl)
                .Permit(Mp3PackStateMachineTrigger.OfferFastSpringButtonClicked, Mp3PackSellingState.OpenFastSpringUrl)
                .Permit(Mp3PackStateMachineTrigger.OfferAlreadyHaveKeyClicked, Mp3PackSellingState.EnterKey)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

            // Mirrors Offer, but each button leads into a FromDiscount state, and closing here
            // goes straight to Completed.
            _stateMachine.Configure(Mp3PackSellingState.DiscountOffer)
                .Permit(Mp3PackStateMachineTrigger.OfferPayPalButtonClicked, Mp3PackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.OfferFastSpringButtonClicked, Mp3PackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.OfferAlreadyHaveKeyClicked, Mp3PackSellingState.EnterKeyFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);

            // The entry action is bound to OfferPayPalButtonClicked, so that trigger must carry
            // the IOffer as its first argument, e.g. Fire(OfferPayPalButtonClicked, offer). Once
            // the page is open the caller fires UrlOpened to move on to key entry.
            _stateMachine.Configure(Mp3PackSellingState.OpenPayPalUrl)
                .Permit(Mp3PackStateMachineTrigger.UrlOpened, Mp3PackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Uses the same handler as the Offer branch; only the UrlOpened target differs, which
            // keeps the user in the discount branch.
            _stateMachine.Configure(Mp3PackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.UrlOpened, Mp3PackSellingState.EnterKeyFromDiscount)
               .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // FastSpring counterpart of OpenPayPalUrl, with the same rule that an IOffer is the
            // first argument.
            _stateMachine.Configure(Mp3PackSellingState.OpenFastSpringUrl)
                .Permit(Mp3PackStateMachineTrigger.UrlOpened, Mp3PackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Discount-branch FastSpring state; UrlOpened leads to EnterKeyFromDiscount rather
            // than EnterKey.
            _stateMachine.Configure(Mp3PackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.UrlOpened, Mp3PackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // EnterKeyGetKey returns to Offer, which raises OfferShow again but not
            // NewOfferWindowShown. Closing still passes through DiscountOffer.
            _stateMachine.Configure(Mp3PackSellingState.EnterKey)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.DiscountOffer)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyTyping, Mp3PackSellingState.EnterKeyTyping)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetKey, Mp3PackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            // Shares OnEnterKeyShow with EnterKey, so listeners can tell the two branches apart
            // only through CurrentState. Closing here ends the cycle.
            _stateMachine.Configure(Mp3PackSellingState.EnterKeyFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Completed)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyTyping, Mp3PackSellingState.EnterKeyTypingFromDiscount)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetKey, Mp3PackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // With PermitReentry, each EnterKeyTyping trigger exits and re-enters this state, so
            // OnEnterKeyTyping runs once per call with the latest key: Fire(EnterKeyTyping, "AB")
            // followed by Fire(EnterKeyTyping, "ABC") raises two events. EnterKeyGetFreeKey leaves
            // for the referral page.
            _stateMachine.Configure(Mp3PackSellingState.EnterKeyTyping)
                .PermitReentry(Mp3PackStateMachineTrigger.EnterKeyTyping)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.DiscountOffer)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyAccept, Mp3PackSellingState.EnterKeyAccept)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetKey, Mp3PackSellingState.Offer)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetFreeKey, Mp3PackSellingState.OpenReferalUrl)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Re-entry works here as well. EnterKeyAccept leads to the same accept state as the
            // main branch, so both branches merge from that point on.
            _stateMachine.Configure(Mp3PackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(Mp3PackStateMachineTrigger.EnterKeyTyping)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Completed)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyAccept, Mp3PackSellingState.EnterKeyAccept)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetKey, Mp3PackSellingState.DiscountOffer)
                .Permit(Mp3PackStateMachineTrigger.EnterKeyGetFreeKey, Mp3PackSellingState.OpenReferalUrl)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // OpenedReferalUrl always returns to EnterKeyTyping, even when the referral started
            // from EnterKeyTypingFromDiscount. No EnterKeyTyping event is raised on that return,
            // because that state's entry action is bound only to the EnterKeyTyping trigger.
            _stateMachine.Configure(Mp3PackSellingState.OpenReferalUrl)
                 .Permit(Mp3PackStateMachineTrigger.OpenedReferalUrl, Mp3PackSellingState.EnterKeyTyping)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.EnterKeyGetFreeKey), OnReferalUrlOpening);

            // EnterKeyGetFreeKey and EnterKeyAccept must each be fired with a string key as the
            // first argument. After the accept event the caller fires either SuccessDialogShow or
            // CloseClicked.
            _stateMachine.Configure(Mp3PackSellingState.EnterKeyAccept)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Completed)
                .Permit(Mp3PackStateMachineTrigger.SuccessDialogShow, Mp3PackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Closing returns directly to Initial and skips Completed, so this path never raises
            // Completed.
            _stateMachine.Configure(Mp3PackSellingState.EnterKeyInstalled)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(Mp3PackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // Both the close and OK triggers end at Completed.
            _stateMachine.Configure(Mp3PackSellingState.SuccessDialog)
                .Permit(Mp3PackStateMachineTrigger.CloseClicked, Mp3PackSellingState.Completed)
                .Permit(Mp3PackStateMachineTrigger.SuccessDialogOkClicked, Mp3PackSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // Completed is passed through rather than stayed in: OnCompleted fires
            // CompletedEventFired itself to return to Initial, and that is the only trigger
            // permitted here.
            _stateMachine.Configure(Mp3PackSellingState.Completed)
                .Permit(Mp3PackStateMachineTrigger.CompletedEventFired, Mp3PackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Written by the state machine on every transition through the mutator delegate; after
        /// construction it changes only through Fire.
        /// </summary>
        public Mp3PackSellingState CurrentState { get; private set; }


        /// <summary>
        /// New OfferWindow is shown.
        /// </summary>
        public event Action NewOfferWindowShown;

        /// <summary>
        /// The argument array is ignored; this handler only marks that a new offer window was
        /// opened from Initial.
        /// </summary>
        private void OnNewOfferWindowShow(object parameter)
        {
            _wrapper.Execute(() => { NewOfferWindowShown?.Invoke(); });
        }


        /// <summary>
        /// Offer window closed.
        /// </summary>
        public event Action Completed;

        /// <summary>
        /// Raises Completed first and then fires CompletedEventFired inside the same callback, so
        /// the handlers run before the machine goes back to Initial and becomes ready for another
        /// cycle.
        /// </summary>
        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();

                Fire(Mp3PackStateMachineTrigger.CompletedEventFired);
            });
        }

        /// <summary>
        /// Success dialog.
        /// </summary>
        public event EventHandler SuccessDialog;

        /// <summary>
        /// Registered with plain OnEntry, so it needs no arguments and runs on every arrival at
        /// SuccessDialog.
        /// </summary>
        private void OnSuccessDialog()
        {
            _wrapper.Execute(() =>
            {
                SuccessDialog?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// User decided to buy, so we should open Fastspring url.
        /// </summary>
        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;

        private void OnUrlFastspringOpening(object param)
        {
            // param is the array passed to Fire. The cast runs before Execute, so a missing or
            // wrong argument throws during the Fire call, not inside the executor.
            var offer = (IOffer)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        /// <summary>
        /// User decided to buy, so we should open PayPal url.
        /// </summary>
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        private void OnUrlPayPalOpening(object param)
        {
            // Same unwrapping as the FastSpring handler; the offer goes out in
            // OfferAcceptedEventArgs.
            var offer = (IOffer)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                UrlPayPalOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        /// <summary>
        /// Offer for Add MP3 Pack is shown.
        /// </summary>
        public event EventHandler OfferShow;

        /// <summary>
        /// Runs on every arrival at Offer, whatever trigger led there, unlike NewOfferWindowShown.
        /// </summary>
        private void OnOfferShow()
        {
            _wrapper.Execute(() =>
            {
                OfferShow?.Invoke(this, EventArgs.Empty);
            });
        }


        /// <summary>
        /// Discount offer dialog
        /// </summary>
        public event EventHandler DiscountOfferShow;

        /// <summary>
        /// Raised whenever DiscountOffer is entered: by closing Offer, EnterKey or EnterKeyTyping,
        /// or by EnterKeyGetKey from the discount key-entry states.
        /// </summary>
        private void OnDiscountOfferShow()
        {
            _wrapper.Execute(() =>
            {
                DiscountOfferShow?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// EnterKey dialog is shown.
        /// </summary>
        public event EventHandler EnterKeyShow;

        /// <summary>
        /// Shared by EnterKey and EnterKeyFromDiscount.
        /// </summary>
        private void OnEnterKeyShow()
        {
            _wrapper.Execute(() =>
            {
                EnterKeyShow?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// User typed new license key symbol.
        /// </summary>
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;

        private void OnEnterKeyTyping(object param)
        {
            // Fire(EnterKeyTyping) with no argument passes an empty array, so this index throws;
            // every typing trigger has to carry the current key.
            var key = (string)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// User typed valid new license key. Now this license key should be applied to the application.
        /// </summary>
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;

        private void OnEnterKeyAccept(object param)
        {
            // Forwards whatever key arrived with the EnterKeyAccept trigger; this class does not
            // validate it.
            var key = (string)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// EnterKeyInstalled dialog is shown.
        /// </summary>
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        private void OnEnterKeyInstalledShow(object param)
        {
            // Reached only from Initial through EnterKeyInstalledShow, which must be fired with
            // the installed key string.
            var key = (string)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// Referal url should be opened to provide free key
        /// </summary>
        public event EventHandler<KeyChangedEventArgs> ReferalUrlOpening;

        private void OnReferalUrlOpening(object param)
        {
            // Passes along the key that arrived with EnterKeyGetFreeKey.
            var key = (string)((object[])param)[0];

            _wrapper.Execute(() =>
            {
                ReferalUrlOpening?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        public void Fire(Mp3PackStateMachineTrigger trigger, params object[] parameters)
        {
            // Every trigger is wrapped, so parameters, which may be empty, reach the entry actions
            // as a single object array. States entered through plain OnEntry ignore it. A trigger
            // not permitted in the current state throws.
            var parametiredTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametiredTrigger, parameters);
        }

        private StateMachine<Mp3PackSellingState, Mp3PackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(Mp3PackStateMachineTrigger trigger)
        {
            // A new wrapper is built on every call; Stateless matches entry actions by the trigger
            // value inside it, so the instances made in the constructor and in Fire correspond.
            return new StateMachine<Mp3PackSellingState, Mp3PackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }
    }
}
