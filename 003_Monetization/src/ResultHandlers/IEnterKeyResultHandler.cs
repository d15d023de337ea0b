/*
 * Receives enter-key screen actions; the reactivate and free-key links pass the current key, the
 * get-key link passes none.
 */
namespace Monetization.ResultHandlers
{
    public interface IEnterKeyResultHandler : ICloseHandler
    {
        void HandleKeyChanged(string key);
        void HandleEnteredKeyAccept(string key);
        void HandleGetKeyLink();
        void HandleReactivateKeyLink(string key);
        void HandleGetFreeKeyLink(string key);
    }
}
