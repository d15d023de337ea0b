/*
 * Wraps a System.Timers timer: start, stop, enabled flag and Elapsed event.
 */
using System.Timers;

namespace Monetization.Services
{
    public interface ITimerWrapper
    {
        void Start();
        void Stop();
        bool IsEnabled { get; set; }

        event ElapsedEventHandler Elapsed;
    }
}
