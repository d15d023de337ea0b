// Stands in for the outside web services the code calls: the HttpClient handler that sends the
// code's requests to the stand-in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Servers
{
    /// <summary>
    /// Sends each request of the HttpClient handed to the code to the stand-in on 127.0.0.1, keeping its
    /// path and query; the address the code asked for is kept in OriginalUris.
    /// </summary>
    public class RedirectToStandInHandler : DelegatingHandler
    {
        private readonly int _port;

        public RedirectToStandInHandler(int port) : base(new HttpClientHandler())
        {
            _port = port;
        }

        public List<Uri> OriginalUris { get; } = new List<Uri>();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            lock (OriginalUris)
            {
                OriginalUris.Add(request.RequestUri);
            }
            request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = "http", Host = "127.0.0.1", Port = _port }.Uri;
            return base.SendAsync(request, cancellationToken);
        }
    }
}
