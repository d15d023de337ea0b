/*
 * An IEvent type with no data, built through an empty parameterless constructor.
 */
namespace Analytics.Events.SELVIRO
{
    public class ReactivateKeyShowEvent : IEvent
    {
        public ReactivateKeyShowEvent()
        {
        }
    }
}
