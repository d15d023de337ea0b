/*
 * Holds a message cut to its first 100 characters, so a 250-character message keeps 100.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class CrashSessionEvent : IEvent
    {
        public CrashSessionEvent(string message)
        {
            Message = message.Substring(0, Math.Min(message.Length, 100));
        }

        public string Message { get; }
    }
}
