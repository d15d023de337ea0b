/*
 * Defines a premium pack selling wizard that callers start through Start or StartWithBarrier, then
 * follow through its State property and Completed event. Offer, close, enter-key, barrier and gift
 * results reach it through the handler interfaces it inherits.
 */
using System;
using Monetization.Packs.Downloader;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.Downloader
{
    public interface IPremiumPackSellingWizard 
		: IOfferResultHandler, 
		  ICloseHandler, 
		  IEnterKeyResultHandler,
		  IBarrierHandler, 
		  IGiftHandler
    {
        event Action Completed;

		void Start();

		void StartWithBarrier();

		PremiumPackSellingState State { get; }
    }
}
