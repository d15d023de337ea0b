/*
 * An already-have-key result handler that is started with Start.
 */
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizard : IAlreadyHaveKeyResultHandler
    {
        void Start();
    }
}
