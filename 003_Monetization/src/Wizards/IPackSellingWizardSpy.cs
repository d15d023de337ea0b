/*
 * Exposes a wizard's pack sale UI service spy so its calls can be inspected.
 */
using Monetization.Services;


namespace Monetization.Wizards
{
	public interface IPackSellingWizardSpy
	{
		IPackSaleUiServiceSpy PackSaleUiService { get; }
	}
}
