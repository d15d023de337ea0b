using System;
using System.Linq;
using System.Net.Http;
using Analytics.Amplitude;
using Analytics.Common;
using Analytics.UserBehaviour;
using Common.Tools;
using Newtonsoft.Json.Linq;
using Servers;
using Xunit;
using Properties = Analytics.AnalyticsProperties.AnalyticsProperties;

namespace Tests.Analytics
{
    public class AccumulativeSendersTests : IDisposable
    {
        private const string ReceiverUrl = "https://analytics.vendor.example/userbehaviour/events_receiver.php";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly StandInServer _server = new StandInServer();
        private readonly RedirectToStandInHandler _handler;
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Start is called first because it picks the free port that the handler reads from Port;
        /// building the handler earlier would capture port 0.
        /// </summary>
        public AccumulativeSendersTests()
        {
            _server.Start();
            _handler = new RedirectToStandInHandler(_server.Port);
            _httpClient = new HttpClient(_handler);
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Fixes the environment to Staging, which is what makes the wrapper below address the
        /// staging-analytics host.
        /// </summary>
        private class Staging : IEnvironmentProvider
        {
            public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
        }

        /// <summary>
        /// A constant 1500 ms, so ElapsedMillis in the serialized event can be asserted exactly.
        /// </summary>
        private class Timer : IElapsedTimer
        {
            public long GetElapsedMillis() => 1500;
        }

        /// <summary>
        /// Only the event type varies; payload, user, cohort day, time and timer are fixed, so the
        /// events of one batch differ only in EventType.
        /// </summary>
        private static UserBehaviourEvent UserBehaviourEvent(string eventType) =>
            new UserBehaviourEvent(eventType, new { pack = "gold" }, new CommonAmplitudeEventParameters { UserId = "user-1", CohortDay = "15.05.2024" },
                new DateTime(2024, 5, 15, 10, 0, 0), new Timer());

        [Fact]
        public void PostsAJsonArrayOnceTheChunkIsFullAndOnDispose()
        {
            var sender = new AccumulativeHttpSender(_httpClient, new Uri(ReceiverUrl), new Properties { AllowedSendToServer = true, ChunkSize = 2 });

            sender.Send(new { n = 1 });
            // With ChunkSize 2, a single event must stay queued, so a 200 ms wait for one request
            // returns false.
            Assert.False(_server.WaitForRequests(1, TimeSpan.FromMilliseconds(200)));
            sender.Send(new { n = 2 });
            // The second event fills the chunk, and both are posted together as one array.
            Assert.True(_server.WaitForRequests(1, Timeout));
            sender.Send(new { n = 3 });
            // The third event is left alone in a new chunk and is posted by Dispose as a
            // one-element array; the assertion reads both requests in arrival order without
            // waiting again.
            sender.Dispose();

            Assert.Equal(new[] { "[{\"n\":1},{\"n\":2}]", "[{\"n\":3}]" }, new[] { _server.ReceivedRequests[0].Body, _server.ReceivedRequests[1].Body });
        }

        [Fact]
        public void BatchesUserBehaviourEventsToTheReceiver()
        {
            var sender = new AccumulativeHttpSenderWrapper(_httpClient, new Staging(), new Properties { AllowedSendToServer = true, ChunkSize = 2 });

            sender.SendUserBehaviourEvent(UserBehaviourEvent("open"));
            sender.SendUserBehaviourEvent(UserBehaviourEvent("pay"));
            sender.SendUserBehaviourEvent(UserBehaviourEvent("close"));
            sender.Dispose();
            // Three events with ChunkSize 2 make one full chunk plus one flushed on Dispose, so
            // two requests are awaited.
            Assert.True(_server.WaitForRequests(2, Timeout));

            // OriginalUris holds each address from before redirection, which shows that Staging
            // chose the http staging host with the receiver path.
            Assert.All(_handler.OriginalUris, uri => Assert.Equal("http://staging-analytics.vendor.example/userbehaviour/events_receiver.php", uri.ToString()));
            // The two batches may be received in either order, so the full one is found by its
            // content rather than by index.
            var batch = JArray.Parse(_server.ReceivedRequests.First(request => request.Body.Contains("open")).Body);
            Assert.Equal(new[] { "open", "pay" }, new[] { (string) batch[0]["EventType"], (string) batch[1]["EventType"] });
            // Pins the JSON names: EventProperties carries the anonymous payload, CommonParameters
            // the user id, and ElapsedMillis the timer's 1500.
            Assert.Equal(("gold", "user-1", 1500L), ((string) batch[0]["EventProperties"]["pack"], (string) batch[0]["CommonParameters"]["UserId"], (long) batch[0]["ElapsedMillis"]));
        }

        [Fact]
        public void DropsEventsWhenSendingIsNotAllowed()
        {
            var properties = new Properties { AllowedSendToServer = false, ChunkSize = 1 };

            var sender = new AccumulativeHttpSender(_httpClient, new Uri(ReceiverUrl), properties);
            // Even with ChunkSize 1 and the extra true arguments, disallowed sending posts nothing
            // from either sender.
            sender.Send(new { n = 1 }, true, true);
            sender.Dispose();
            new AccumulativeHttpSenderWrapper(_httpClient, new Staging(), properties).SendUserBehaviourEvent(UserBehaviourEvent("open"), true);

            Assert.Empty(_server.ReceivedRequests);
        }
    }
}
