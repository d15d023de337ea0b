/*
 * Declares a parameterless factory whose CreateInstance hands callers an
 * IPackThroughKingLevelSellingWizard.
 */
namespace Monetization.Wizards
{
	public interface IPackThroughKingLevelSellingWizardFactory
	{
		IPackThroughKingLevelSellingWizard CreateInstance();
	}
}
