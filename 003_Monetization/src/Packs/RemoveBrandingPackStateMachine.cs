/*
 * Runs the remove-branding purchase dialogs as a Stateless state machine kept in CurrentState.
 * Callers push user actions in through Fire, and each transition's entry actions turn the fired
 * arguments into public events raised through the injected executor, for the UI to react to. The
 * flow offers the pack, opens PayPal or FastSpring pages, takes and accepts a key, and shows a
 * success dialog. Closing leads first to a discount offer and then to Completed, which resets the
 * machine to Initial. There is no free-key referral path.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs
{
    public class RemoveBrandingPackStateMachine : IRemoveBrandingPackStateMachine
    {
        /// <summary>
        /// Injected executor that runs every event invocation in this class.
        /// </summary>
        private readonly IExecutor _wrapper;

        /// <summary>
        /// Keeps no state internally; it goes through the CurrentState accessor and mutator given
        /// below.
        /// </summary>
        private readonly StateMachine<RemoveBrandingPackSellingState, RemoveBrandingPackStateMachineTrigger> _stateMachine;

        /// <summary>
        /// A non-Initial start state resumes the flow without running that state's entry action, so
        /// no event is raised for it.
        /// </summary>
        public RemoveBrandingPackStateMachine(IExecutor wrapper, RemoveBrandingPackSellingState initial = RemoveBrandingPackSellingState.Initial)
        {
            _wrapper = wrapper;

            CurrentState = initial;

            // Storing the state externally keeps CurrentState exactly in step with the machine
            // after every transition.
            _stateMachine = new StateMachine<RemoveBrandingPackSellingState, RemoveBrandingPackStateMachineTrigger>(
                () => CurrentState,
                s => CurrentState = s);

            // Starting point of each cycle. OfferShow opens the offer; EnterKeyInstalledShow only
            // shows an installed key. Stateless throws for any other trigger fired here.
            _stateMachine.Configure(RemoveBrandingPackSellingState.Initial)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferShow, RemoveBrandingPackSellingState.Offer)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyInstalledShow, RemoveBrandingPackSellingState.EnterKeyInstalled);

            // OfferShow is raised on every entry into Offer. NewOfferWindowShown is raised only
            // when the entry came through OfferShow, not on returns from key entry. Close moves to
            // DiscountOffer instead of finishing.
            _stateMachine.Configure(RemoveBrandingPackSellingState.Offer)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked, RemoveBrandingPackSellingState.OpenPayPalUrl)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked, RemoveBrandingPackSellingState.OpenFastSpringUrl)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, RemoveBrandingPackSellingState.EnterKey)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

            // Buttons here lead into the FromDiscount copies of the payment and key states, whose
            // close and get-key routes end at Completed or come back here.
            _stateMachine.Configure(RemoveBrandingPackSellingState.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked, RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked, RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, RemoveBrandingPackSellingState.EnterKeyFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);

            // OfferPayPalButtonClicked must be fired with the IOffer first, e.g.
            // Fire(OfferPayPalButtonClicked, offer), because the entry action is bound to that
            // trigger and unwraps it. UrlOpened then moves on to EnterKey.
            _stateMachine.Configure(RemoveBrandingPackSellingState.OpenPayPalUrl)
                .Permit(RemoveBrandingPackStateMachineTrigger.UrlOpened, RemoveBrandingPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Same entry handler as OpenPayPalUrl; the only difference is that UrlOpened keeps the
            // user in the discount branch.
            _stateMachine.Configure(RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.UrlOpened, RemoveBrandingPackSellingState.EnterKeyFromDiscount)
               .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // The FastSpring route has the same shape as PayPal and the same IOffer argument rule.
            _stateMachine.Configure(RemoveBrandingPackSellingState.OpenFastSpringUrl)
                .Permit(RemoveBrandingPackStateMachineTrigger.UrlOpened, RemoveBrandingPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Discount-branch FastSpring state, continuing to EnterKeyFromDiscount.
            _stateMachine.Configure(RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.UrlOpened, RemoveBrandingPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Unlike the discount copy, closing here still passes through DiscountOffer, and
            // EnterKeyGetKey returns to Offer.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKey)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping, RemoveBrandingPackSellingState.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey, RemoveBrandingPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            // Raises the same EnterKeyShow as EnterKey; use CurrentState to tell which branch is
            // active. Close ends the cycle.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKeyFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Completed)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping, RemoveBrandingPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey, RemoveBrandingPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry makes each EnterKeyTyping trigger run OnEnterKeyTyping again with the
            // newest key, so Fire(EnterKeyTyping, "A") and then Fire(EnterKeyTyping, "AB") raise
            // the event twice. There is no free-key trigger here.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKeyTyping)
                .PermitReentry(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyAccept, RemoveBrandingPackSellingState.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey, RemoveBrandingPackSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Also re-entrant. EnterKeyAccept leads to the one shared accept state, so both
            // branches finish the same way.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Completed)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyAccept, RemoveBrandingPackSellingState.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey, RemoveBrandingPackSellingState.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // EnterKeyAccept must carry the key string. Next the caller chooses SuccessDialogShow
            // or CloseClicked.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Completed)
                .Permit(RemoveBrandingPackStateMachineTrigger.SuccessDialogShow, RemoveBrandingPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Closing returns straight to Initial, so Completed is not raised on this path.
            _stateMachine.Configure(RemoveBrandingPackSellingState.EnterKeyInstalled)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // OK and close both lead to Completed.
            _stateMachine.Configure(RemoveBrandingPackSellingState.SuccessDialog)
                .Permit(RemoveBrandingPackStateMachineTrigger.CloseClicked, RemoveBrandingPackSellingState.Completed)
                .Permit(RemoveBrandingPackStateMachineTrigger.SuccessDialogOkClicked, RemoveBrandingPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // OnCompleted immediately fires CompletedEventFired, the only trigger allowed here,
            // taking the machine back to Initial.
            _stateMachine.Configure(RemoveBrandingPackSellingState.Completed)
                .Permit(RemoveBrandingPackStateMachineTrigger.CompletedEventFired, RemoveBrandingPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Set only by the state machine's mutator delegate once construction is done.
        /// </summary>
        public RemoveBrandingPackSellingState CurrentState { get; private set; }

        /// <summary>
        /// New OfferWindow is shown.
        /// </summary>
        public event Action NewOfferWindowShown;

        /// <summary>
        /// Ignores its argument; it runs only for transitions fired with OfferShow.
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
        /// Completed handlers run first; the reset to Initial follows inside the same executor
        /// callback.
        /// </summary>
        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();

                Fire(RemoveBrandingPackStateMachineTrigger.CompletedEventFired);
            });
        }

        /// <summary>
        /// Success dialog.
        /// </summary>
        public event EventHandler SuccessDialog;

        /// <summary>
        /// Plain OnEntry handler with no arguments, run on each entry to SuccessDialog.
        /// </summary>
        private void OnSuccessDialog()
        {
            _wrapper.Execute(() =>
            {
                SuccessDialog?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Fire(RemoveBrandingPackStateMachineTrigger trigger, params object[] parameters)
        {
            // The params array, possibly empty, is passed as one object argument, which is why
            // parameterised handlers cast to object[] and read index 0. Plain OnEntry handlers
            // never see it.
            var parametiredTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametiredTrigger, parameters);
        }

        private StateMachine<RemoveBrandingPackSellingState, RemoveBrandingPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(RemoveBrandingPackStateMachineTrigger trigger)
        {
            // Built fresh on each call; Stateless keys the entry actions on the underlying trigger
            // value, so these wrappers match the ones registered in the constructor.
            return new StateMachine<RemoveBrandingPackSellingState, RemoveBrandingPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        /// <summary>
        /// User decided to buy, so we should open Fastspring url.
        /// </summary>
        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;

        private void OnUrlFastspringOpening(object param)
        {
            // Unwrapped before Execute, so a missing offer or a wrong type throws while Fire is
            // still running.
            var offer = (IOffer) ((object[]) param)[0];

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
            // Same argument handling as the FastSpring handler, raising UrlPayPalOpening instead.
            var offer = (IOffer) ((object[]) param)[0];

            _wrapper.Execute(() =>
            {
                UrlPayPalOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        /// <summary>
        /// Offer for Remove Branding Pack is shown.
        /// </summary>
        public event EventHandler OfferShow;

        /// <summary>
        /// Raised on any entry into Offer, including returns from EnterKey or EnterKeyTyping.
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
        /// Raised whenever DiscountOffer is entered, from the main branch by closing or from the
        /// discount key states by EnterKeyGetKey.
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
        /// Shared entry action of EnterKey and EnterKeyFromDiscount.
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
            // The key is required: an EnterKeyTyping trigger fired without arguments yields an
            // empty array, and this index throws.
            var key = (string) ((object[]) param)[0];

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
            // Passes the accepted key on unchanged; nothing in this class checks it.
            var key = (string) ((object[]) param)[0];

            _wrapper.Execute(() => { EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key)); });
        }

        /// <summary>
        /// EnterKeyInstalled dialog is shown.
        /// </summary>
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        private void OnEnterKeyInstalledShow(object param)
        {
            // Only reachable from Initial, through EnterKeyInstalledShow carrying the installed
            // key string.
            var key = (string) ((object[]) param)[0];

            _wrapper.Execute(() =>
            {
                EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }
    }
}
