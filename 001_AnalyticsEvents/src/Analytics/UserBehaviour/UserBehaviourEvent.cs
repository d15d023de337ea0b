using System;
using Analytics.Amplitude;
using Analytics.Events.SELVIRO;

namespace Analytics.UserBehaviour
{
    /// <summary>
    /// One user-behaviour record, batched and posted as JSON by AccumulativeHttpSenderWrapper: what
    /// happened, the parameters shared by every event of the session, when it was created and the
    /// host timer's reading at that moment.
    /// </summary>
    public class UserBehaviourEvent : IEventWithCreationDateTime
    {
        public UserBehaviourEvent(string eventType, object eventProperties, CommonAmplitudeEventParameters commonParameters,
            DateTime creationDateTime, IElapsedTimer elapsedTimer)
        {
            EventType = eventType;
            EventProperties = eventProperties;
            CommonParameters = commonParameters;
            CreationDateTime = creationDateTime;
            ElapsedMillis = elapsedTimer.GetElapsedMillis();
        }

        public string EventType { get; }

        public object EventProperties { get; }

        public CommonAmplitudeEventParameters CommonParameters { get; }

        public DateTime CreationDateTime { get; }

        public long ElapsedMillis { get; }
    }
}
