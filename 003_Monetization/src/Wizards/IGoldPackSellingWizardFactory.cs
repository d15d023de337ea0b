/*
 * Declares a factory that builds a gold pack selling wizard for a given purchase form source.
 */
namespace Monetization.Wizards
{
	public interface IGoldPackSellingWizardFactory
	{
		IGoldPackSellingWizard CreateInstance(GoldPackPurchaseFormSource purchaseFormSource);
	}
}
