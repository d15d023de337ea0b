/*
 * Defines a super sale wizard started by Start that exposes a SuperSalePackSellingState and raises
 * Completed, taking offer, close and enter-key results.
 */
using System;
using Monetization.Packs;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface ISuperSalePackSellingWizard
        : IOfferResultHandler,
		  ICloseHandler,
		  IEnterKeyResultHandler   
	{
		event Action Completed;

		void Start();

		SuperSalePackSellingState State { get; }
	}
}
