/*
 * Reports gift screen shown and continue; unlike the other screen handlers, it has no close.
 */
namespace Monetization.ResultHandlers
{
    public interface IGiftHandler
    {
        void HandleContinue();
        void HandleShown();
    }
}
