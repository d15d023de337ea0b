/*
 * Buffers user-behaviour events and posts them as one JSON array through the injected HttpClient.
 * Events are added only when sending is allowed. When the buffer reaches ChunkSize, or a send is
 * forced, the buffer is copied, cleared and posted. Forced posts block until the request finishes;
 * other posts run without waiting and send faults to HandleErrorMessage. Dispose posts any events
 * left in the buffer.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.AnalyticsProperties;
using Common.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Toggling;

namespace Analytics.UserBehaviour
{
    public class AccumulativeHttpSenderWrapper: IDisposable
    {
        /// <summary>
        /// Events waiting to be posted; read and changed without any locking.
        /// </summary>
        private readonly List<UserBehaviourEvent> _container = new List<UserBehaviourEvent>();

        private readonly IEnvironmentProvider _environmentProvider;
        private readonly AnalyticsProperties.AnalyticsProperties _analyticsProperties;
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Read again on every send, so production gets its own endpoint and every other
        /// environment shares the staging one.
        /// </summary>
        private string AnalyticsBackendUrl
        {
            get
            {
                return _environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                    ? "https://analytics.vendor.example/userbehaviour/events_receiver.php"
                    : "http://staging-analytics.vendor.example/userbehaviour/events_receiver.php"
                    ;
            }
        }

        public AccumulativeHttpSenderWrapper(HttpClient httpClient, IEnvironmentProvider environmentProvider, AnalyticsProperties.AnalyticsProperties analyticsProperties)
        {
            _environmentProvider = environmentProvider;
            _analyticsProperties = analyticsProperties;

            _httpClient = httpClient;

        }
        public void SendUserBehaviourEvent(UserBehaviourEvent  @event, bool force = false)
        {
            // When sending is disallowed the event is dropped rather than buffered, so it is never
            // posted later.
            if(_analyticsProperties.AllowedSendToServer)
            {
                // we add the event to the container with events to send
                _container.Add(@event);
                // With ChunkSize 10, the tenth buffered event posts all ten; with ChunkSize 0 or
                // less, every event is posted on its own.
                if(force || _container.Count >= _analyticsProperties.ChunkSize) {
                    // Detaching the batch before posting means new events start a fresh buffer
                    // instead of joining the request being sent.
                    var arrayCopy = new List<UserBehaviourEvent>(_container);
                    _container.Clear();
                    SendUserBehaviourEvents(arrayCopy, force);
                }
            }
        }

        private void SendUserBehaviourEvents(List<UserBehaviourEvent> container, bool synch = false)
        {
            // Members whose value is null are written as explicit nulls rather than left out.
            var content = new StringContent( JsonConvert.SerializeObject(container, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Include,
            }));

            if (synch)
            {
                var task = _httpClient.PostAsync(AnalyticsBackendUrl, content);
                task.Wait();
                if(task.IsFaulted)
                {
                    HandleErrorMessage(task);
                }
            }
            else
            {
                // The continuation runs only when the post faults; a completed response is never
                // inspected, whatever its status code.
                _httpClient.PostAsync(AnalyticsBackendUrl, content)
                    .ContinueWith(HandleErrorMessage, TaskContinuationOptions.OnlyOnFaulted);
            }

        }

        private void HandleErrorMessage(System.Threading.Tasks.Task<HttpResponseMessage> postTask)
        {
        }

        public void Dispose()
        {
            // send everything , that is left
            if(_container.Count == 0)
            {
                return;
            }
            var arrayCopy = new List<UserBehaviourEvent>(_container);
            _container.Clear();
            // Posted asynchronously, so the request may still be in flight after Dispose returns;
            // an empty buffer posts nothing.
            SendUserBehaviourEvents(arrayCopy);
        }
    }
}
