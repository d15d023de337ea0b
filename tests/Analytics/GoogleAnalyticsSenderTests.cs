using System;
using System.Linq;
using System.Net.Http;
using Analytics;
using Analytics.Events.FVD;
using Analytics.Events.ProductUpdater;
using Analytics.Events.SELVIRO;
using Analytics.Events.SELVIRO.SelviroInApp;
using Analytics.Google;
using Servers;
using Toggling;
using Xunit;

namespace Tests.Analytics
{
    [Collection("Process-wide toggles")]
    public class GoogleAnalyticsSenderTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();
        private readonly GoogleAnalyticsSender _sender;

        public GoogleAnalyticsSenderTests()
        {
            _server.Start();
            // "client-1" becomes the cid field of every hit, as the expected body shows.
            _sender = new GoogleAnalyticsSender(new HttpClient(new RedirectToStandInHandler(_server.Port)), "client-1");
        }

        public void Dispose()
        {
            Configuration.Clear();
            IncompleteFeatures.Clear();
            _server.Dispose();
        }

        [Fact]
        public void PostsTheHitAndAFormShownEventOncePerWizardSession()
        {
            var session = Guid.NewGuid();

            // Three sends over two sessions yield only two hits in total; the first hit is checked
            // field by field, with the space in the category encoded as +.
            Assert.True(_sender.Send(new GoldPackShowWizardFromMenuEvent(session)));
            _sender.Send(new GoldPackShowWizardFromMenuEvent(session));
            _sender.Send(new GoldPackShowWizardFromMenuEvent(Guid.NewGuid()));
            _sender.HandleApplicationShutdown();

            var hits = _server.ReceivedRequests;
            Assert.Equal(2, hits.Count);
            Assert.Equal("/collect", hits[0].Path);
            Assert.Equal("v=1&t=event&tid=UA-00000000-10&cid=client-1&ec=Sales+Pipeline&ea=show_gold_purchase_form&el=2_prices_help", hits[0].Body);
        }

        [Fact]
        public void SendsHeldEventsOnlyAtShutdownAndOnlyWhileStillNeeded()
        {
            var kept = new MegaPackAdvertisingShow { NeedToSend = true };
            var cleared = new MegaPackAdvertisingShow { NeedToSend = true };

            // Send returns true for these events, yet nothing reaches the server before shutdown,
            // so they are held instead of posted.
            Assert.True(_sender.Send(kept));
            Assert.True(_sender.Send(cleared));
            // Clearing NeedToSend before shutdown drops this event, which leaves a single hit.
            cleared.NeedToSend = false;
            Assert.Empty(_server.ReceivedRequests);

            _sender.HandleApplicationShutdown();

            var hit = Assert.Single(_server.ReceivedRequests);
            Assert.Equal("show_banner", hit.Form["ea"]);
        }

        /// <summary>
        /// An event type the sender has no mapping for.
        /// </summary>
        private class UnmappedEvent : IEvent
        {
        }

        [Fact]
        public void AnUnmappedEventReturnsFalseAndSendsNothing()
        {
            Assert.False(_sender.Send(new UnmappedEvent()));
            _sender.HandleApplicationShutdown();

            Assert.Empty(_server.ReceivedRequests);
        }

        /// <summary>
        /// Always reports enabled; it is registered below as the WarmupInappBrowserFeature.
        /// </summary>
        private class EnabledFeature : IIncompleteFeature
        {
            public bool IsEnabled => true;
        }

        [Fact]
        public void FreeVersionAndWarmUpTogglesChangeTheCategory()
        {
            // The same two events are sent before and after both toggles are turned on, so the
            // four categories differ only by the toggles: Launch gains _free and the in-app
            // category gains Enhanced.
            _sender.Send(new ApplicationLaunchEvent("FVD", "1.2"));
            _sender.Send(new SelviroInAppStartLoadingEvent("gold"));
            Configuration.Add(new FreeFvdConfigToggle(true));
            IncompleteFeatures.Add<WarmupInappBrowserFeature>(new EnabledFeature());
            _sender.Send(new ApplicationLaunchEvent("FVD", "1.2"));
            _sender.Send(new SelviroInAppStartLoadingEvent("gold"));
            _sender.HandleApplicationShutdown();

            var hits = _server.ReceivedRequests;
            Assert.Equal(new[] { "InApp All Packs", "InApp All Packs Enhanced", "Launch", "Launch_free" },
                hits.Select(hit => hit.Form["ec"]).OrderBy(category => category, StringComparer.Ordinal));
            var launch = hits.First(hit => hit.Form["ec"] == "Launch_free");
            // cd1 and cd2 carry the application name and version given to ApplicationLaunchEvent,
            // and sc=start marks the start of a session.
            Assert.Equal(("FVD", "1.2", "start"), (launch.Form["cd1"], launch.Form["cd2"], launch.Form["sc"]));
        }

        [Fact]
        public void CapsTheFieldsAndReportsWholeSeconds()
        {
            // A 200-character category and a 600-character action are cut to 150 and 500
            // characters.
            _sender.Send(new CustomProductUpdaterEvent(new string('c', 200), new string('a', 600)));
            _sender.Send(new RemoteExperimentDeterminationEvent("determined", TimeSpan.FromSeconds(75.9)));
            _sender.HandleApplicationShutdown();

            var hits = _server.ReceivedRequests;
            var capped = hits.Single(hit => hit.Form["ea"].StartsWith("a"));
            Assert.Equal((150, 500), (capped.Form["ec"].Length, capped.Form["ea"].Length));
            // 75.9 seconds is reported as "75", so the fraction is dropped rather than rounded.
            Assert.Equal("75", hits.Single(hit => hit.Form["ea"] == "determined").Form["el"]);
        }
    }
}
