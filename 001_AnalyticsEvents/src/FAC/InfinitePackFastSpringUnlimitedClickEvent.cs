/*
 * Empty event class; it carries nothing beyond its own type.
 */
namespace Analytics.Events.FAC {
    public class InfinitePackFastSpringUnlimitedClickEvent : IEvent {}
}
