/*
 * Receives already-have-key dialog actions: key edits, acceptance, cancel, and reactivating a
 * given key.
 */
namespace Monetization.ResultHandlers
{
    public interface IAlreadyHaveKeyResultHandler
    {
        void HandleKeyChanged(string key);
        void HandleEnteredKeyAccept(string key);
        void HandleCancel();
        void HandleReactivateKey(string key);
    }
}
