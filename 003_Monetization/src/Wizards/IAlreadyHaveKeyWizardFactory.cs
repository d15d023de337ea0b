/*
 * Creates already-have-key wizard instances through a parameterless CreateInstance.
 */
namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizardFactory
    {
        IAlreadyHaveKeyWizard CreateInstance();
    }
}
