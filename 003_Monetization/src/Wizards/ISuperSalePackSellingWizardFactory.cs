/*
 * Declares a parameterless factory whose CreateInstance hands callers an
 * ISuperSalePackSellingWizard.
 */
namespace Monetization.Wizards
{
	public interface ISuperSalePackSellingWizardFactory
	{
		ISuperSalePackSellingWizard CreateInstance();
	}
}
