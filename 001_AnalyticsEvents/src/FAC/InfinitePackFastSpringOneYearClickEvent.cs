/*
 * Marker event with no data, so only its type tells it apart.
 */
namespace Analytics.Events.FAC {
    public class InfinitePackFastSpringOneYearClickEvent : IEvent {}
}
