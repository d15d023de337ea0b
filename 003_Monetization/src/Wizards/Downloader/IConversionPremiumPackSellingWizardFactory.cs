/*
 * Declares a parameterless factory whose CreateInstance hands callers an
 * IPremiumPackSellingWizard.
 */
namespace Monetization.Wizards.Downloader
{
    public interface IConversionPremiumPackSellingWizardFactory
    {
        IPremiumPackSellingWizard CreateInstance();
    }
}
