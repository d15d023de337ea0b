/*
 * Declares the premium pack sale flow as a state machine. Compared with the web pack contract, it
 * adds barrier and gift screens before the offer. Its OfferShow event carries OfferShownEventArgs
 * rather than empty arguments. Triggers go in through Fire, progress comes out as events, and
 * CurrentState reports the PremiumPackSellingState.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Packs.Downloader
{
    public interface IPremiumPackStateMachine
    {
        void Fire(PremiumPackStateMachineTrigger trigger, params object[] param);

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        event EventHandler BarrierShow;
        event EventHandler GiftShow;
        event EventHandler<OfferShownEventArgs> OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
        event Action NewOfferWindowShown;

        PremiumPackSellingState CurrentState { get; }
    }

	public enum PremiumPackStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		BarrierShow,
		OfferShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyTyping,
		EnterKeyGetKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired,
		GiftSkip,
		GiftShow,
		GiftWasShown,
		/// <summary>
		/// These two triggers are the ones named for closing a barrier or an offer while a gift is
		/// accessible.
		/// </summary>
		BarrierClosedGiftAccessible,
		OfferClosedGiftAccessible
	}

	public enum PremiumPackSellingState
	{
		Initial,
		Barrier,
		GiftStateRouter,
		Offer,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		EnterKey,
		EnterKeyTyping,
		DiscountOffer,
		/// <summary>
		/// The FromDiscount states repeat the URL and key-entry states for the path that starts at
		/// DiscountOffer.
		/// </summary>
		OpenPayPalUrlFromDiscount,
		OpenFastSpringUrlFromDiscount,
		EnterKeyFromDiscount,
		EnterKeyTypingFromDiscount,
		EnterKeyAccept,
		EnterKeyInstalled,
		SuccessDialog,
		Completed,
		GiftShow

	}
}
