/*
 * Drives InAppPaymentModel without its view. Pay runs the in-app FastSpring system, which must
 * call back into ModelOpener.OpenInApp, because that is the only place Model is set. Pay then
 * starts the in-app load. One test lets the 50 ms timer expire and the other completes the load
 * first, and each checks what was opened in the browser, what was closed and what was reported.
 */
using System;
using System.Threading;
using Analytics.Events.SELVIRO.SelviroInApp;
using Common.Interfaces;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Services;
using Monetization.ViewModels;
using Xunit;

namespace Tests.Monetization
{
    public class InAppPaymentTests
    {
        // Builds the model as InAppOpener.OpenInApp does (its view model holds a WPF type, so the
        // step to the navigator is left out here).
        private class ModelOpener : IInAppOpener
        {
            public readonly RecordingNavigator Navigator = new RecordingNavigator();
            public readonly RecordingUrlOpener UrlOpener = new RecordingUrlOpener();
            public readonly RecordingAnalytics Analytics = new RecordingAnalytics();
            public InAppPaymentModel Model;

            public void OpenInApp(string paymentLink, PackType packType, OfferType offerType)
            {
                // A real System.Timers.Timer firing after 50 ms, so the time-out path runs on a
                // real clock and on a pool thread.
                var timer = new TimerWrapper(new System.Timers.Timer { Interval = 50 });
                Model = new InAppPaymentModel(Navigator, new ImmediateDispatcher(), timer, Analytics, new DateTimeProvider(), null, paymentLink, packType, offerType);
                // On interruption the same payment link is handed to the recording opener, which
                // is how the tests see a browser fallback.
                Model.OpeningInAppInterrupted += (s, e) => UrlOpener.OpenUrl(new Uri(paymentLink));
            }
        }

        private static ModelOpener Pay()
        {
            var opener = new ModelOpener();
            new InAppFastspringPaymentSystem(new FvdFastSpringLinkGenerator(), null, opener).Pay(new PaymentInfo(Guid.NewGuid(), new Offer(49.99, Products.PremiumUnlimited, PackType.Gold, OfferType.Unlimited)));
            opener.Model.StartOpeningInApp();
            return opener;
        }

        [Fact]
        public void LoadTimeOutOpensTheLinkInTheBrowserOnceClosesTheViewAndReportsTheFailure()
        {
            var opener = Pay();
            // Spins up to 10 seconds until the timer has reported something, then calls
            // InAppClosed before checking the results.
            SpinWait.SpinUntil(() => opener.Analytics.Events.Count > 0, 10000);
            opener.Model.InAppClosed();

            // Exactly one URL is opened, and it equals TargetLink; the view type is closed once,
            // and the only event is the loading failure.
            Assert.Equal(opener.Model.TargetLink, Assert.Single(opener.UrlOpener.Opened).AbsoluteUri);
            Assert.Equal(typeof(IInAppPaymentViewModel), Assert.Single(opener.Navigator.Closed));
            Assert.IsType<SelviroInAppFailureLoadingEvent>(Assert.Single(opener.Analytics.Events));
        }

        [Fact]
        public void CompletedLoadReportsTheSuccessAndStopsTheTimeOut()
        {
            var opener = Pay();
            opener.Model.LoadCompleted();
            // 300 ms is six timer intervals; with no URL opened and only the success event,
            // LoadCompleted must have stopped the time-out.
            Thread.Sleep(300);

            Assert.Empty(opener.UrlOpener.Opened);
            Assert.IsType<SelviroInAppSuccessLoadingEvent>(Assert.Single(opener.Analytics.Events));
        }
    }
}
