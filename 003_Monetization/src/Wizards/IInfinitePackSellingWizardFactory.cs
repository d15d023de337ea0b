/*
 * Declares a parameterless factory whose CreateInstance hands callers an
 * IInfinitePackSellingWizard.
 */
namespace Monetization.Wizards
{
	public interface IInfinitePackSellingWizardFactory
	{
		IInfinitePackSellingWizard CreateInstance();
	}
}
