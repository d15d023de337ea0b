/*
 * Defines a web pack wizard started by Start that can also show ShowEnterKeyInstalled, exposes a
 * WebPackSellingState and raises Completed.
 */
using System;
using Monetization.Packs;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IWebPackSellingWizard
		: IOfferResultHandler,
		  ICloseHandler,
		  IEnterKeyResultHandler   
	{
		void Start();

		void ShowEnterKeyInstalled();

		event Action Completed;

		WebPackSellingState State { get; }
	}
}
