/*
 * Defines a remove-branding wizard started by Start that exposes its state. Its Completed event
 * carries FormSourceEventArgs, unlike the parameterless Completed of the other wizards here.
 */
using System;
using Monetization.CustomEventArgs;
using Monetization.Packs;
using Monetization.ResultHandlers;


namespace Monetization.Wizards
{
	public interface IRemoveBrandingPackSellingWizard
		: 	IOfferResultHandler,
		  	ICloseHandler,
		  	IEnterKeyResultHandler   
	{
		event EventHandler<FormSourceEventArgs> Completed;

		void Start();

		RemoveBrandingPackSellingState State { get; }
	}
}
