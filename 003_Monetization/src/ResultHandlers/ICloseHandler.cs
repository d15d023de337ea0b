/*
 * Close callback that the barrier, enter-key and offer handler interfaces extend.
 */
namespace Monetization.ResultHandlers
{
    public interface ICloseHandler
    {
        void HandleClose();
    }
}
