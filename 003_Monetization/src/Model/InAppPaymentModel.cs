/*
 * Tracks one attempt to open an in-app payment page and reports how it ended. StartOpeningInApp
 * starts a timeout timer and records the open time. If the page calls LoadCompleted first, the
 * timer stops and a success analytics event carries the load time. If the timer elapses first,
 * InterruptOpeningInApp raises OpeningInAppInterrupted, closes the payment view and sends a
 * failure event. InAppClosed and InterruptOpeningInApp share the _finalized flag, so whichever
 * runs first wins and the other does nothing.
 */
using System;
using System.Timers;
using Analytics;
using Analytics.Events.SELVIRO.SelviroInApp;
using Common.Interfaces;
using Common.Services;
using Monetization.Payments;
using Monetization.Services;
using Monetization.ViewModels;
using Toggling.Experiments;

namespace Monetization.Model
{
    /// <summary>
    /// Model for InAppPaymentViewModel
    /// </summary>
    public class InAppPaymentModel
    {
        #region fields
        private readonly INavigator _navigator;
        private readonly IThreadDispatcher _applicationDispatcher;
        private readonly ITimerWrapper _predeterminedLoadingTimer;
        private readonly IAnalytics _analytics;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly PackType _packType;
        private readonly OfferType _offerType;
        /// <summary>
        /// Static, so every instance of this model shares this one lock when testing and setting
        /// _finalized.
        /// </summary>
        private readonly static object _lock = new object();
        private DateTime? _inAppLoadCompleteTimestamp;
        private DateTime _inAppOpenTimestamp;
        private bool _finalized;
        #endregion

        #region events
        public event EventHandler OpeningInAppInterrupted;
        #endregion
        
        #region ctor
        public InAppPaymentModel(
            INavigator navigator,
            IThreadDispatcher applicationDispatcher,
            ITimerWrapper predeterminedLoadingTimer,
            IAnalytics analytics,
            IDateTimeProvider dateTimeProvider,
            IAvailableExperimentsRegistry availableExperiments,
            string link,
            PackType packType,
            OfferType offerType)
        {
            _navigator = navigator;
            _applicationDispatcher = applicationDispatcher;
            _predeterminedLoadingTimer = predeterminedLoadingTimer;
            _analytics = analytics;
            _dateTimeProvider = dateTimeProvider;
            _availableExperiments = availableExperiments;
            _packType = packType;
            _offerType = offerType;
            TargetLink = link;
        }
        #endregion

        #region properties
        public string TargetLink { get; set; }
        #endregion

        #region methods

        public void StartOpeningInApp()
        {
            // The timer's elapse is the timeout path: it ends the attempt as a failure unless
            // InAppClosed or an earlier interrupt already finalized it.
            _predeterminedLoadingTimer.Elapsed += (s, e) => InterruptOpeningInApp();
            _predeterminedLoadingTimer.Start();
            // Must run before LoadCompleted, which measures the load time from this timestamp.
            _inAppOpenTimestamp = _dateTimeProvider.Now;
        }

        public void InterruptOpeningInApp()
        {
            // The flag is tested and set under the lock, so the interrupt body runs at most once
            // even when the timer and another caller race.
            lock (_lock)
            {
                if(_finalized)
                {
                    return;
                }

                _finalized = true;
            }

            _predeterminedLoadingTimer?.Stop();
            OpeningInAppInterrupted?.Invoke(this, EventArgs.Empty);

            // The view close is queued on the application dispatcher at background priority, while
            // the event above is raised on the calling thread.
            _applicationDispatcher.Invoke(ThreadDispatcherPriority.Background, () => _navigator.Close(typeof(IInAppPaymentViewModel)));
            _analytics.HandleEvent(new SelviroInAppFailureLoadingEvent(_packType.ToAnalyticsString()));
        }

        public void InAppClosed()
        {
            lock (_lock)
            {
                if (_finalized)
                {
                    return;
                }

                _finalized = true;
            }
            _predeterminedLoadingTimer?.Stop();
        }

        public void LoadCompleted()
        {
            // Only the check is done under the lock, and _finalized is not set here. A load that
            // finishes after a timeout or close sends no success event.
            lock(_lock)
            {
                if(_finalized)
                {
                    return;
                }
            }

            _inAppLoadCompleteTimestamp = _dateTimeProvider.Now;
            // Example: opened at 10:00:00.0 and loaded at 10:00:07.8 gives 7.8 seconds, which the
            // int cast below truncates to 7.
            TimeSpan inAppLoadTimeSpan = _inAppLoadCompleteTimestamp.Value.Subtract(_inAppOpenTimestamp);
            _predeterminedLoadingTimer.Stop();
            _analytics.HandleEvent(new SelviroInAppSuccessLoadingEvent(_packType.ToAnalyticsString(), (int)inAppLoadTimeSpan.TotalSeconds));
        }

        public void SelectPaymentSystem(string paymentSystem)
        {
        }
        #endregion
    }
}
