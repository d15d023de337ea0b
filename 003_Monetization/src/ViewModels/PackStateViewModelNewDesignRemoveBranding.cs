using Common.Commands;
using Monetization.Model;
using Monetization.Model.SELVIRO;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using FastSpringOffer = Monetization.Payments.FastSpringOffer;
using PaypalOffer = Monetization.Payments.PaypalOffer;

namespace Monetization.ViewModels
{
	/// <summary>
	/// Adds nothing to PackStateViewModel; it exists as a separate type and behaves exactly like
	/// its base.
	/// </summary>
	public class PackStateViewModelNewDesignRemoveBranding : PackStateViewModel
	{
		public PackStateViewModelNewDesignRemoveBranding(IPackFormsTextProvider textProvider)
			: base (textProvider)
		{
		}
	}
}
