/*
 * Declares a memberless IEvent class that has no state to set or read.
 */
namespace Analytics.Events.SELVIRO
{
    public class KingLevelPackFastspringClickEvent : IEvent
    {
    }
}
