/*
 * Answers one yes-or-no compatibility check through IsCompatible.
 */
namespace Monetization.Services
{
    public interface ICompatibilityChecker
    {
        bool IsCompatible();
    }
}
