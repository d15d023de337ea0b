/*
 * Exposes a super sale wizard's UI service spy so its calls can be inspected.
 */
using Monetization.Services.SuperSale;


namespace Monetization.Wizards
{
	public interface ISuperSalePackSellingWizardSpy
	{
		ISuperSalePackUiServiceSpy PackSaleUiService { get; }
	}
}
