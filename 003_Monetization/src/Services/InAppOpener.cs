/*
 * Opens an in-app payment page. Each call builds a timer, an InAppPaymentModel wired to
 * navigation, dispatching and analytics, and a view model whose text depends on the pack type,
 * then navigates to that view model. If the model reports that opening was interrupted, the same
 * payment link is opened through the URL opener instead.
 */
using Common.Interfaces;
using Common.Tools.Web;
using System;
using System.Windows.Threading;
using Analytics;
using Analytics.Events.SELVIRO.SelviroInApp;
using Toggling;
using Toggling.Experiments;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Services.TextProviders.InApp;
using Monetization.ViewModels;
using Common.Services;

namespace Monetization.Services
{
    public class InAppOpener : IInAppOpener
    {
        private readonly Common.Services.INavigator _navigator;
        private readonly IThreadDispatcher _dispatcher;
        private readonly IUrlOpener _urlOpener;
        private readonly IAnalytics _analytics;
        private readonly IAvailableExperimentsRegistry _availableExperiments;
        private readonly IInAppPaymentTextProviderFactory _inAppPaymentTextProviderFactory;

        public InAppOpener(Common.Services.INavigator navigator, IThreadDispatcher dispatcher, IUrlOpener urlOpener, IAnalytics analytics, IAvailableExperimentsRegistry availableExperiments, IInAppPaymentTextProviderFactory inAppPaymentTextProviderFactory)
        {
            _navigator = navigator;
            _dispatcher = dispatcher;
            _urlOpener = urlOpener;
            _analytics = analytics;
            _availableExperiments = availableExperiments;
            _inAppPaymentTextProviderFactory = inAppPaymentTextProviderFactory;
        }

        public void OpenInApp(string paymentLink, PackType packType, OfferType offerType)
        {
            // The timer limit is 12 seconds with WarmupInappBrowserFeature enabled, otherwise 10;
            // the timer takes it in milliseconds, so 12000 or 10000.
            var maximumBrowserLoadingTime = IncompleteFeatures.IsEnabled<WarmupInappBrowserFeature>() ? TimeSpan.FromSeconds(12) : TimeSpan.FromSeconds(10);
            var timer = new TimerWrapper(new System.Timers.Timer { Interval = maximumBrowserLoadingTime.TotalMilliseconds });
            var model = new InAppPaymentModel(_navigator, _dispatcher, timer, _analytics, new DateTimeProvider(), _availableExperiments, paymentLink, packType, offerType);
            // Subscribed before navigation so an interruption raised while the page shows is
            // caught; new Uri throws UriFormatException at that point if paymentLink is not a
            // valid absolute URI.
            model.OpeningInAppInterrupted += (s, e) => _urlOpener.OpenUrl(new Uri(paymentLink));

            var viewModel = new InAppPaymentViewModel(_inAppPaymentTextProviderFactory.GetTextProvider(packType), model);
            if (IncompleteFeatures.IsEnabled<WarmupInappBrowserFeature>())
            {
                // The start-of-loading analytics event is sent only with the warm-up feature
                // enabled.
                _analytics.HandleEvent(new SelviroInAppStartLoadingEvent(packType.ToAnalyticsString()));
            }
            _navigator.NavigateTo(viewModel);
        }
    }
}
