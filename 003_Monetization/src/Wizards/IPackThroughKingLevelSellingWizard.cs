/*
 * Defines a wizard started by Start that raises Completed and OfferDeclined events and takes
 * offer, close and enter-key results.
 */
using System;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IPackThroughKingLevelSellingWizard
		: 	IOfferResultHandler,
		  	ICloseHandler,
		  	IEnterKeyResultHandler
	{
		event Action Completed;

		event Action OfferDeclined;

		void Start();
	}
}
