/*
 * Compatibility checker whose IsCompatible answers false on every call.
 */
namespace Monetization.Services
{
    public class AlwaysNotCompatibleCompatibilityChecker : ICompatibilityChecker
    {
        public bool IsCompatible()
        {
            return false;
        }
    }
}
