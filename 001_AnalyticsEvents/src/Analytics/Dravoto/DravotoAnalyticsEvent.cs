/*
 * Holds a user id, an event type and a free-form description object, and serializes them to JSON
 * under the keys user_guid, event_type and event_description.
 */
using Newtonsoft.Json;

namespace Analytics.Dravoto
{
    public class DravotoAnalyticsEvent
    {
        [JsonProperty("user_guid")] public string UserId { get; }
        [JsonProperty("event_type")] public string EventType { get; }
        [JsonProperty("event_description")] public object Description { get; }

        public DravotoAnalyticsEvent(string userId, string eventType, object description)
        {
            UserId = userId;
            EventType = eventType;
            Description = description;
        }

        public string ToJson()
        {
            // Null properties are left out of the output, so an event with a null description
            // serializes with only user_guid and event_type.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings
                                                     {
                                                         NullValueHandling = NullValueHandling.Ignore
                                                     });
        }
    }
}
