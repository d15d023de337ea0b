/*
 * Handles barrier screen results: accept and shown, plus the inherited close.
 */
namespace Monetization.ResultHandlers
{
    public interface IBarrierHandler : ICloseHandler
    {
        void HandleAccept();
        void HandleShown();
    }
}
