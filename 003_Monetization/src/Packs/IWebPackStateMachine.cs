/*
 * Declares the web pack sale flow as a state machine. Triggers enter through Fire with optional
 * arguments, and events report offer, discount offer, key entry, success and completion.
 * CurrentState exposes the WebPackSellingState.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Packs
{
    public interface IWebPackStateMachine
    {
        void Fire(WebPackStateMachineTrigger trigger, params object[] param);

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        event EventHandler OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
        event Action NewOfferWindowShown;

        WebPackSellingState CurrentState { get; }
    }

	public enum WebPackStateMachineTrigger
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

	public enum WebPackSellingState
	{
		Initial,
		Offer,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		EnterKey,
		EnterKeyTyping,
		/// <summary>
		/// Discount states mirror the offer path, but the trigger enum has no trigger named for the
		/// discount offer, so the shared triggers serve both paths.
		/// </summary>
		DiscountOffer,
		OpenPayPalUrlFromDiscount,
		OpenFastSpringUrlFromDiscount,
		EnterKeyFromDiscount,
		EnterKeyTypingFromDiscount,
		EnterKeyAccept,
		EnterKeyInstalled,
		SuccessDialog,
		Completed
	}
}
