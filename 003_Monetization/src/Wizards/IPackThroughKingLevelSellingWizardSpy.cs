/*
 * Exposes a king-level wizard's sale UI service spy so its calls can be inspected.
 */
using Monetization.Services.KingLevel;


namespace Monetization.Wizards
{
	public interface IPackThroughKingLevelSellingWizardSpy
	{
		IKingLevelSaleUiServiceSpy PackSaleUiService { get; }
	}
}
