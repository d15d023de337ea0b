/*
 * Tries to reactivate a key, reporting success as a bool, and handles key validation results.
 */
using Common.Tools;

namespace Monetization.Services.ReactivateKey
{
    public interface IReactivateKeyService
    {
        bool TryReactivateKey(string key);
        void HandleKeyValidationResult(KeyValidationResult keyValidationResult);
    }
}
