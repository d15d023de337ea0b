/*
 * Extends the event contract with a settable flag that marks whether the event still needs
 * sending.
 */
namespace Analytics {
    public interface IDelayedEvent : IEvent {
        bool NeedToSend { get; set; }
    }
}
