/*
 * Declares the king level sale flow as a state machine. Callers push KingLevelStateMachineTrigger
 * values through Fire, optionally with arguments. Listeners follow the flow through events for the
 * offer, URL opening, key entry, success and completion, and CurrentState reports the current
 * KingLevelSellingState. Unlike the other pack flows it has an OfferDeclined event.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Packs.Downloader
{
    public interface IKingLevelSaleStateMachine
    {
        /// <summary>
        /// Arguments travel as one params array; which triggers need them is up to the
        /// implementation.
        /// </summary>
        void Fire(KingLevelStateMachineTrigger trigger, params object[] param);

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        event EventHandler OfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        /// <summary>
        /// Completed and OfferDeclined are plain Action events, so handlers get no sender or
        /// arguments.
        /// </summary>
        event Action Completed;
        event Action OfferDeclined;

        KingLevelSellingState CurrentState { get; }
    }

	public enum KingLevelStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		OfferShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyTyping,
		EnterKeyGetKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired
	}

	public enum KingLevelSellingState
	{
		Initial,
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
}
