/*
 * Exposes the wizard's UI service spy so its view model can be inspected.
 */
using Monetization.Services;

namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizardSpy   
    {
        IAlreadyHaveKeyUiServiceSpy AlreadyHaveKeyUiService { get; }
    }
}
