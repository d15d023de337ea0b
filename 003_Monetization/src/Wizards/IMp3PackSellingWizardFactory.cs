/*
 * Declares a parameterless factory whose CreateInstance hands callers an IMp3PackSellingWizard.
 */
namespace Monetization.Wizards
{
	public interface IMp3PackSellingWizardFactory
	{
		IMp3PackSellingWizard CreateInstance();
	}
}
