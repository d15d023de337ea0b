/*
 * Defines a subtitles pack selling wizard that is started by Start, exposes its current step as a
 * SubtitlesPackSellingState and raises Completed. Offer, close and enter-key results reach it
 * through inherited handler interfaces.
 */
using System;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface ISubtitlesPackSellingWizard 
		: IOfferResultHandler,
		  ICloseHandler,
		  IEnterKeyResultHandler   
	{
		event Action Completed;

		void Start();

		SubtitlesPackSellingState State { get; }
	}

	/// <summary>
	/// Values number from zero in declaration order, so inserting a member shifts every later
	/// value. The list matches the MP3 states minus OpenReferalUrl.
	/// </summary>
	public enum SubtitlesPackSellingState
	{
		Initial,
		Offer,
		OpenPayPalUrl,
		OpenFastSpringUrl,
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
