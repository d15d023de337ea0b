/*
 * Events a barrier view model raises when its offer is accepted or it is closed.
 */
using System;

namespace Monetization.ViewModels
{
	public interface IBarrierViewModel
	{
		event Action AcceptOfferPressed;
		event Action ClosePressed;
	}
}
