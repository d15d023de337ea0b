/*
 * Adds nothing to PackStateViewModel; it only passes the text provider to the base constructor.
 */
using Common.Commands;
using Monetization.Model;
using Monetization.Model.SELVIRO;
using Monetization.Payments;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class PackStateViewModelNewDesignRemoveBranding : PackStateViewModel
	{
		public PackStateViewModelNewDesignRemoveBranding(IPackFormsTextProvider textProvider)
			: base (textProvider)
		{
		}
	}
}
