/*
 * An event holding a System.Version captured by the caller, stored by reference with no null
 * check.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class InternetExplorerVersionOnAppFirstStartEvent : IEvent
    {
        public InternetExplorerVersionOnAppFirstStartEvent(Version version)
        {
            Version = version;
        }

        public Version Version { get; }
    }
}
