/*
 * Returns a wizard for selling the premium pack through the king-level flow.
 */
namespace Monetization.Wizards
{
    public interface IPremiumPackThroughKingLevelSellingWizardFactory
    {
        IPremiumPackThroughKingLevelSellingWizard CreateInstance();
    }
}
