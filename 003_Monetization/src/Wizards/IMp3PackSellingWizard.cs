/*
 * Defines an MP3 pack selling wizard that is started by Start, exposes its current step as an
 * Mp3PackSellingState and raises Completed. Offer, close and enter-key results reach it through
 * inherited handler interfaces.
 */
using System;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IMp3PackSellingWizard
		: IOfferResultHandler,
		  ICloseHandler,
		  IEnterKeyResultHandler
	{
		event Action Completed;

		void Start();

		Mp3PackSellingState State { get; }
	}


	/// <summary>
	/// Members take default numbering from zero, so inserting one shifts every later value. Of the
	/// state enums here, only this one has OpenReferalUrl.
	/// </summary>
	public enum Mp3PackSellingState
	{
		Initial,
		Offer,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		OpenReferalUrl,
		EnterKey,
		EnterKeyTyping,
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
