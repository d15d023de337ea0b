/*
 * Drives the premium-pack selling dialogs as a Stateless state machine whose state lives in
 * CurrentState. Callers report user actions through Fire, and each state's entry action raises a
 * matching public event through the IExecutor wrapper for the UI to handle. One purchase path runs
 * from Initial to Offer, OpenPayPalUrl, EnterKey, EnterKeyTyping, EnterKeyAccept, SuccessDialog
 * and then Completed. Closing windows leads through DiscountOffer and GiftStateRouter to the gift
 * step. Completed resets the barrier flag and fires CompletedEventFired to return to Initial, so
 * one instance can serve repeated sessions.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.Downloader
{
    public class PremiumPackStateMachine : IPremiumPackStateMachine
    {
        #region fields
        /// <summary>
        /// Every public event of this class is raised inside a call to this executor.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger> _stateMachine;
        #endregion

        #region properties
        /// <summary>
        /// Set when the Barrier state is entered and cleared on Completed. It picks the trigger
        /// fired by GiftStateRouter and is passed to OfferShow subscribers.
        /// </summary>
        bool _barrierWasShow;
        public PremiumPackSellingState CurrentState { get; private set; }
        #endregion

        #region ctor
        public PremiumPackStateMachine(IExecutor wrapper, PremiumPackSellingState initial = PremiumPackSellingState.Initial)
        {
            _wrapper = wrapper;
            CurrentState = initial;
            // The state accessor and mutator make CurrentState the only store of state, so a
            // machine built with a non-Initial value starts from that state.
            _stateMachine = new StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>(() => CurrentState, s => CurrentState = s);

            // Initial accepts only the three show triggers. By default Stateless throws
            // InvalidOperationException for a trigger that is not permitted in the current state,
            // so callers must fire triggers that fit CurrentState.
            _stateMachine.Configure(PremiumPackSellingState.Initial)
                .Permit(PremiumPackStateMachineTrigger.BarrierShow, PremiumPackSellingState.Barrier)
                .Permit(PremiumPackStateMachineTrigger.OfferShow, PremiumPackSellingState.Offer)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyInstalledShow, PremiumPackSellingState.EnterKeyInstalled);

            // Closing the barrier skips the discount offer and goes straight to gift routing.
            _stateMachine.Configure(PremiumPackSellingState.Barrier)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
                .Permit(PremiumPackStateMachineTrigger.OfferShow, PremiumPackSellingState.Offer)
                .OnEntry(OnBarrierShow);

            // The router does no work of its own. Its entry action at once fires
            // BarrierClosedGiftAccessible if the barrier was shown in this session, or
            // OfferClosedGiftAccessible otherwise, and both triggers lead to GiftShow.
            _stateMachine.Configure(PremiumPackSellingState.GiftStateRouter)
                .Permit(PremiumPackStateMachineTrigger.GiftShow, PremiumPackSellingState.GiftShow)
                .Permit(PremiumPackStateMachineTrigger.GiftSkip, PremiumPackSellingState.Completed)
                .Permit(PremiumPackStateMachineTrigger.BarrierClosedGiftAccessible, PremiumPackSellingState.GiftShow)
                .Permit(PremiumPackStateMachineTrigger.OfferClosedGiftAccessible, PremiumPackSellingState.GiftShow)
                .OnEntry(() => _stateMachine.Fire(_barrierWasShow
                    ? PremiumPackStateMachineTrigger.BarrierClosedGiftAccessible : PremiumPackStateMachineTrigger.OfferClosedGiftAccessible));

            // The entry action raises GiftShow and then fires GiftWasShown itself, so the gift
            // step moves straight on to Completed.
            _stateMachine.Configure(PremiumPackSellingState.GiftShow)
                .Permit(PremiumPackStateMachineTrigger.GiftWasShown, PremiumPackSellingState.Completed)
                .OnEntry(OnGiftShow);


            // OnOfferShow runs on every entry into Offer, including returns from the key windows
            // through EnterKeyGetKey. OnNewOfferWindowShow runs only when the entry came through
            // the OfferShow trigger.
            _stateMachine.Configure(PremiumPackSellingState.Offer)
                .Permit(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, PremiumPackSellingState.OpenPayPalUrl)
                .Permit(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked, PremiumPackSellingState.OpenFastSpringUrl)
                .Permit(PremiumPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, PremiumPackSellingState.EnterKey)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferShow), OnNewOfferWindowShow);

            // The discount offer mirrors Offer but leads into the FromDiscount states, and closing
            // it goes to gift routing instead of to another offer.
            _stateMachine.Configure(PremiumPackSellingState.DiscountOffer)
                .Permit(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, PremiumPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked, PremiumPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, PremiumPackSellingState.EnterKeyFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
                .OnEntry(OnDiscountOfferShow);

            // The offer must be the first Fire argument with OfferPayPalButtonClicked, because the
            // entry action casts it to IOffer. UrlOpened then moves on to key entry.
            _stateMachine.Configure(PremiumPackSellingState.OpenPayPalUrl)
                .Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            // Same as OpenPayPalUrl, except that key entry stays in the discount branch.
            _stateMachine.Configure(PremiumPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

            _stateMachine.Configure(PremiumPackSellingState.OpenFastSpringUrl)
                .Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            _stateMachine.Configure(PremiumPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // From the plain key window, closing falls back to the discount offer and
            // EnterKeyGetKey returns to the full offer.
            _stateMachine.Configure(PremiumPackSellingState.EnterKey)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyTyping, PremiumPackSellingState.EnterKeyTyping)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            _stateMachine.Configure(PremiumPackSellingState.EnterKeyFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyTyping, PremiumPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry runs the entry action again on each EnterKeyTyping, so every keystroke
            // raises EnterKeyTyping with the key given as the first Fire argument.
            _stateMachine.Configure(PremiumPackSellingState.EnterKeyTyping)
                .PermitReentry(PremiumPackStateMachineTrigger.EnterKeyTyping)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyAccept, PremiumPackSellingState.EnterKeyAccept)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            _stateMachine.Configure(PremiumPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(PremiumPackStateMachineTrigger.EnterKeyTyping)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyAccept, PremiumPackSellingState.EnterKeyAccept)
                .Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Both typing states lead here, and the accepted key must be the first Fire argument.
            // Closing ends the flow without the success dialog.
            _stateMachine.Configure(PremiumPackSellingState.EnterKeyAccept)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Completed)
                .Permit(PremiumPackStateMachineTrigger.SuccessDialogShow, PremiumPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // Reachable only from Initial. Closing returns to Initial without passing Completed,
            // so Completed is not raised and the barrier flag is not reset.
            _stateMachine.Configure(PremiumPackSellingState.EnterKeyInstalled)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // Both closing and OK end the flow.
            _stateMachine.Configure(PremiumPackSellingState.SuccessDialog)
                .Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Completed)
                .Permit(PremiumPackStateMachineTrigger.SuccessDialogOkClicked, PremiumPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);


            // Completed is left at once, because OnCompleted fires CompletedEventFired and the
            // machine returns to Initial.
            _stateMachine.Configure(PremiumPackSellingState.Completed)
                .Permit(PremiumPackStateMachineTrigger.CompletedEventFired, PremiumPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }
        #endregion


        #region events
        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler BarrierShow;
        public event EventHandler GiftShow;
        public event EventHandler<OfferShownEventArgs> OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event EventHandler EnterKeyShow;
        public event EventHandler SuccessDialog;
        public event Action Completed;
        public event Action NewOfferWindowShown;
        #endregion

        #region event handlers
        /// <summary>
        /// Announces that the offer window was opened by the OfferShow trigger rather than by a
        /// return from key entry.
        /// </summary>
        private void OnNewOfferWindowShow(object parameter)
        {
            _wrapper.Execute(() =>
            {
                NewOfferWindowShown?.Invoke();
            });
        }

        /// <summary>
        /// Clears the barrier flag before notifying, so the next session starts without it. The
        /// CompletedEventFired fire is issued inside the executor callback, after the Completed
        /// subscribers run.
        /// </summary>
        private void OnCompleted()
        {
            _barrierWasShow = false;
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(PremiumPackStateMachineTrigger.CompletedEventFired);
            });
        }

        private void OnSuccessDialog()
        {
            _wrapper.Execute(() =>
            {
                SuccessDialog?.Invoke(this, EventArgs.Empty);
            });
        }
        #endregion

        #region methods
        /// <summary>
        /// Every trigger is sent as a one-argument parameterized trigger whose argument is the
        /// whole params array. Example: Fire(EnterKeyTyping, "AB12") delivers new object[] { "AB12"
        /// } to OnEnterKeyTyping, which reads element 0. Entry actions without a parameter ignore
        /// the array, so Fire(CloseClicked) with no arguments works.
        /// </summary>
        public void Fire(PremiumPackStateMachineTrigger trigger, params object[] parameters)
        {
            var parametrizedTrigger = WrapTriggerWithParameters(trigger);
            _stateMachine.Fire<object>(parametrizedTrigger, parameters);
        }

        /// <summary>
        /// A new wrapper is built on each call. Stateless matches it against the configuration by
        /// its underlying trigger value, so the OnEntryFrom registrations still apply to later Fire
        /// calls.
        /// </summary>
        private StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(PremiumPackStateMachineTrigger trigger)
        {
            return new StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
        }

        private void OnUrlFastspringOpening(object param)
        {
            // Throws if Fire was called without an argument or with a first argument that is not
            // an IOffer. The cast runs before the executor call and outside it.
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

        /// <summary>
        /// Records the barrier before raising the event, so the router and later OfferShow
        /// arguments see it.
        /// </summary>
        private void OnBarrierShow()
        {
            _barrierWasShow = true;
            _wrapper.Execute(() =>
            {
                BarrierShow?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// GiftWasShown is fired after the executor call returns, outside it.
        /// </summary>
        private void OnGiftShow()
        {
            _wrapper.Execute(() =>
            {
                GiftShow?.Invoke(this, EventArgs.Empty);
            });
            Fire(PremiumPackStateMachineTrigger.GiftWasShown);
        }

        /// <summary>
        /// Passes whether the barrier was shown earlier in this session, so subscribers can tell an
        /// offer that followed the barrier from a direct one.
        /// </summary>
        private void OnOfferShow()
        {
            _wrapper.Execute(() =>
            {
                OfferShow?.Invoke(this, new OfferShownEventArgs(_barrierWasShow));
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
        /// The key comes from the first Fire argument, so Fire(EnterKeyTyping) with no argument
        /// throws IndexOutOfRangeException here.
        /// </summary>
        private void OnEnterKeyTyping(object param)
        {
            string key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        private void OnEnterKeyAccept(object param)
        {
            string key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// Same argument rule as the typing handler: the installed key must be the first Fire
        /// argument.
        /// </summary>
        private void OnEnterKeyInstalledShow(object param)
        {
            string key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }
        #endregion
    }
}
