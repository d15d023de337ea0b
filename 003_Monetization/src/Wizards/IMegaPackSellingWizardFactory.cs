/*
 * Declares a wizard factory keyed by purchase form source, plus the enum listing its two sources.
 */
namespace Monetization.Wizards
{
	public interface IMegaPackSellingWizardFactory
	{
		IMegaPackSellingWizard CreateInstance(MegaPackPurchaseFormSource purchaseFormSource);
	}

	public enum MegaPackPurchaseFormSource
	{
		FromMenu,
		FromAds
	}
}
