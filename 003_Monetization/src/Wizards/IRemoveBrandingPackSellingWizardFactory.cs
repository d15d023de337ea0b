/*
 * Declares a factory that builds a remove-branding wizard for one of the three purchase form
 * sources listed in the enum below.
 */
namespace Monetization.Wizards
{
	public interface IRemoveBrandingPackSellingWizardFactory
	{
		IRemoveBrandingPackSellingWizard CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource);
	}

	public enum RemoveBrandingPackPurchaseFormSource
	{
		FromMenu,
		FromOutputProperties,
	    FromPopupNotification,
	}
}
