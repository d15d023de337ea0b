/*
 * Carries no data, so only its type distinguishes this event.
 */
namespace Analytics.Events.FAC {
    public class InfinitePackShowBarrierEvent : IEvent {}
}
