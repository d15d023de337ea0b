// Replaces part of the maker's shared framework: the host's UI thread dispatcher (handed in by the host).
using System;

namespace Common.Interfaces
{
    public interface IThreadDispatcher
    {
        void Invoke(ThreadDispatcherPriority priority, Action action);
    }
}
