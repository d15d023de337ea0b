/*
 * Declares an IEvent class with no members, so every instance looks the same.
 */
namespace Analytics.Events.SELVIRO
{
    public class KingLevelShowOfferEvent : IEvent
    {
    }
}
