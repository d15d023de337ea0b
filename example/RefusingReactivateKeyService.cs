// Stands in for the licence server's key reactivation, which cannot be had: it reactivates no key.
using Common.Tools;
using Monetization.Services.ReactivateKey;

namespace Example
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
