/*
 * Defines a wizard with one Start entry point and a Completed event, fed offer, close and
 * enter-key results.
 */
using System;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IMegaPackSellingWizard
		: 
		IOfferResultHandler,
		ICloseHandler,
		IEnterKeyResultHandler
	{
		event Action Completed;

		void Start();
	}
}
