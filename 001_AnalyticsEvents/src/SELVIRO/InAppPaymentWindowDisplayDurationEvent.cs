/*
 * Event holding an unlimited flag and a display duration as a TimeSpan; both are stored exactly as
 * given when constructed.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class InAppPaymentWindowDisplayDurationEvent : IEvent
    {
        public InAppPaymentWindowDisplayDurationEvent(bool isUnlimited, TimeSpan displayDuration)
        {
            IsUnlimited = isUnlimited;
            DisplayDuration = displayDuration;
        }

        public bool IsUnlimited { get; }

        public TimeSpan DisplayDuration { get; }
    }
}
