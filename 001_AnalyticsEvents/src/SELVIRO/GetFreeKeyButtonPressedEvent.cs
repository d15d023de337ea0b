/*
 * An event carrying one key string, stored as given, null included.
 */
namespace Analytics.Events.SELVIRO
{
    public class GetFreeKeyButtonPressedEvent : IEvent
    {
        public GetFreeKeyButtonPressedEvent(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
