/*
 * Declares a parameterless factory whose CreateInstance hands callers an IWebPackSellingWizard.
 */
namespace Monetization.Wizards
{
	public interface IWebPackSellingWizardFactory
	{
		IWebPackSellingWizard CreateInstance();
	}
}
