/*
 * Defines a wizard that callers start through Start or StartWithoutBarrier, which can also show
 * ShowEnterKeyInstalled and raises Completed. Offer, close, enter-key and barrier results reach it
 * through inherited handlers.
 */
using System;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IInfinitePackSellingWizard
		: 
		IOfferResultHandler,
		ICloseHandler,
		IEnterKeyResultHandler,
		IBarrierHandler
	{ 
		void StartWithoutBarrier();

		void Start();

		void ShowEnterKeyInstalled();

		event Action Completed;
	}
}
