/*
 * Exposes a System.Timers.Timer through ITimerWrapper by forwarding each member to it, so the
 * timer's own rules still hold; for example, Elapsed fires on a thread-pool thread when the timer
 * has no SynchronizingObject.
 */
using System.Timers;

namespace Monetization.Services
{
    /// <summary>
    /// ITimerWrapper over a System.Timers.Timer.
    /// </summary>
    public class TimerWrapper : ITimerWrapper
    {
        private readonly Timer _timer;

        public TimerWrapper(Timer timer)
        {
            _timer = timer;
        }

        public bool IsEnabled
        {
            get => _timer.Enabled;
            set => _timer.Enabled = value;
        }

        /// <summary>
        /// Handlers are attached to the wrapped timer itself, so removing one needs the same
        /// delegate that was added.
        /// </summary>
        public event ElapsedEventHandler Elapsed
        {
            add => _timer.Elapsed += value;
            remove => _timer.Elapsed -= value;
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
