/*
 * Declares a factory that builds a super speed wizard for one of the two purchase form sources
 * listed below.
 */
namespace Monetization.Wizards
{
    public interface ISuperSpeedPackSellingWizardFactory
    {
        ISuperSpeedPackSellingWizard CreateInstance(SuperSpeedPackPurchaseFormSource purchaseFormSource);
    }

    public enum SuperSpeedPackPurchaseFormSource
    {
        FromMenu,
        FromConversion
    }
}
