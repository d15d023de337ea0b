/*
 * Defines an empty class implementing IEvent, with no fields, properties or methods.
 */
namespace Analytics.Events.SELVIRO
{
    public class KingLevelPackPayPalClickEvent : IEvent
    {
    }
}
