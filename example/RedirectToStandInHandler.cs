using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Example
{
    /// <summary>
    /// Sends each request of the HttpClient handed to the library to the stand-in on 127.0.0.1,
    /// keeping its path and query: the library's own URLs stay as they are.
    /// </summary>
    public class RedirectToStandInHandler : DelegatingHandler
    {
        private readonly int _port;

        public RedirectToStandInHandler(int port) : base(new HttpClientHandler())
        {
            _port = port;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = "http", Host = "127.0.0.1", Port = _port }.Uri;
            return base.SendAsync(request, cancellationToken);
        }
    }
}
