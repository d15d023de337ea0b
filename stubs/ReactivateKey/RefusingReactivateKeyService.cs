// Stands in for the licence server's key reactivation, which cannot be had: it reactivates no key.
// A source file, not a project: the host (example/) compiles it in, as it implements 003's interface.
using Common.Tools;
using Monetization.Services.ReactivateKey;

namespace Stubs.ReactivateKey
{
    public class RefusingReactivateKeyService : IReactivateKeyService
    {
        public bool TryReactivateKey(string key)
        {
            return false;
        }

        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult)
        {
        }
    }
}
