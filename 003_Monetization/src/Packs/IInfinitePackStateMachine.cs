using System;

namespace Monetization.Packs
{
    /// <summary>
    /// State machine interface
    /// </summary>
    public interface IInfinitePackStateMachine
    {
        /// <summary>
        /// runs state machine. Emit trigger with some params
        /// </summary>
        /// <param name="trigger">trigger to change state machine state</param>
        /// <param name="param">object parameters for state machine</param>
        void Fire(InfinitePackStateMachineTrigger trigger, params object[] param);
        /// <summary>
        /// Fasting window is shown, fastspring url
        /// </summary>
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        /// <summary>
        /// Fasting window is shown, paypal url
        /// </summary>
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        /// <summary>
        /// Fasting window is shown
        /// </summary>
        event EventHandler OfferShow;
        /// <summary>
        /// Enter key window was shown
        /// </summary>
        event EventHandler EnterKeyShow;
        /// <summary>
        /// Barrier window was shown
        /// </summary>
        event EventHandler BarrierShow;
        /// <summary>
        /// key, which user types on enter key window
        /// </summary>
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        /// <summary>
        /// key, which user typed on enter key window and key is accepted by service
        /// </summary>
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        /// <summary>
        /// success dialog was shown
        /// </summary>
        event EventHandler SuccessDialog;
        /// <summary>
        /// enter key window opens because user already install pack and can enter key
        /// </summary>
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        /// <summary>
        /// event, which indicates, that business process or state machine reaches final state
        /// </summary>
        event Action Completed;
    }
}
