/*
 * Buffers event objects in memory and posts each batch as a single JSON array to a backend URL,
 * either when a count threshold is reached or when a flush is requested. Send adds events under a
 * static lock that all instances share, then passes a snapshot of the batch to SendEventsIfNeeded.
 * That method serializes the batch and posts it, either blocking or without waiting for the
 * response. Dispose sends any leftover events synchronously.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.AnalyticsProperties;
using Newtonsoft.Json;

namespace Analytics.Common
{
    public class AccumulativeHttpSender : IDisposable
    {
        /// <summary>
        /// Static, so one lock orders buffering and flushing across every instance, not just this
        /// one.
        /// </summary>
        private static readonly object Locker = new object();
        private readonly AnalyticsProperties.AnalyticsProperties _analyticsProperties;
        private readonly HttpClient _httpClient;
        private readonly Uri _analyticsBackendUrl;
        private readonly List<object> _container = new List<object>();
        
        public AccumulativeHttpSender(HttpClient httpClient, Uri analyticsBackendUrl, AnalyticsProperties.AnalyticsProperties analyticsProperties)
        {
            _httpClient = httpClient;
            _analyticsBackendUrl = analyticsBackendUrl;
            _analyticsProperties = analyticsProperties;
        }

        public void Send(object content, bool sendRightNow = false, bool sendSynchronously = false)
        {
            if (_analyticsProperties.AllowedSendToServer == false)
                return;
            
            lock (Locker)
            {
                _container.Add(content);
                // With ChunkSize 3, the third buffered event triggers a flush of all three, while
                // sendRightNow flushes even a single event.
                if (sendRightNow || _container.Count >= _analyticsProperties.ChunkSize)
                {
                    // A copy is passed so that clearing the shared buffer does not empty the batch
                    // being posted.
                    var events = new List<object>(_container);
                    _container.Clear();
                    SendEventsIfNeeded(events, sendSynchronously);
                }
            }
        }

        public void Dispose()
        {
            lock (Locker)
            {
                // Posts whatever is still pending, if anything, and blocks until the request
                // completes.
                SendEventsIfNeeded(_container, true);
                _container.Clear();
            }
        }

        private void SendEventsIfNeeded(IList<object> container, bool sendSynchronously = false)
        {
            if (container == null || container.Count == 0)
                return;

            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Include
            };

            var content = new StringContent(JsonConvert.SerializeObject(container, settings));

            if (sendSynchronously)
            {
                var waiter = _httpClient.PostAsync(_analyticsBackendUrl, content);

                try
                {
                    waiter.Wait();
                }
                catch (AggregateException)
                {
                    HandleErrorMessage(waiter);
                }
            }
            else
            {
                // The call returns without waiting for the response, and HandleErrorMessage runs
                // only if the post faults.
                _httpClient.PostAsync(_analyticsBackendUrl, content)
                    .ContinueWith(HandleErrorMessage, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        private void HandleErrorMessage(System.Threading.Tasks.Task<HttpResponseMessage> postTask)
        {
        }
    }
}
