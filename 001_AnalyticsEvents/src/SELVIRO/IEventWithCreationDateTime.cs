/*
 * Declares a read-only creation timestamp that an event type can expose.
 */
using System;

namespace Analytics.Events.SELVIRO {
    public interface IEventWithCreationDateTime {
        DateTime CreationDateTime { get; }
    }
}
