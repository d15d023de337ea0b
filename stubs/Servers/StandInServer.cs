// Stands in for the outside web services the code calls: serves their paths on 127.0.0.1,
// records every request and answers each from what it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Servers
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<ReceivedRequest> _receivedRequests = new List<ReceivedRequest>();

        public StandInServer()
        {
            Handlers = new Dictionary<string, Func<ReceivedRequest, Answer>>(StringComparer.OrdinalIgnoreCase)
            {
                ["/collect"] = AnalyticsEndpoints.Collect,
                ["/userbehaviour/events_receiver.php"] = AnalyticsEndpoints.ReceiveEvents,
                ["/paypal_payment_url_provider.php"] = PaymentEndpoints.PayPalPaymentUrl,
                ["/payment"] = PaymentEndpoints.Payment,
            };
        }

        /// <summary>
        /// Path -> endpoint; a request to any other path is recorded and answered 404.
        /// </summary>
        public IDictionary<string, Func<ReceivedRequest, Answer>> Handlers { get; }

        /// <summary>
        /// The paths the code asks with GET; every other endpoint takes a POST.
        /// </summary>
        private static readonly ISet<string> GetPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "/paypal_payment_url_provider.php",
            "/payment",
        };

        public int Port { get; private set; }

        public event Action<ReceivedRequest> RequestReceived;

        public IReadOnlyList<ReceivedRequest> ReceivedRequests
        {
            get
            {
                lock (_receivedRequests)
                {
                    return _receivedRequests.ToList();
                }
            }
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 at the given port, or at a free one when it is 0.
        /// </summary>
        public void Start(int port = 0)
        {
            Port = port == 0 ? FindFreePort() : port;
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(ServeAsync);
        }

        /// <summary>
        /// Blocks until at least the given number of requests were received or the time-out passes.
        /// </summary>
        public bool WaitForRequests(int count, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (_receivedRequests)
            {
                while (_receivedRequests.Count < count)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_receivedRequests, left))
                    {
                        return _receivedRequests.Count >= count;
                    }
                }
                return true;
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = Read(context.Request);
            lock (_receivedRequests)
            {
                _receivedRequests.Add(request);
                Monitor.PulseAll(_receivedRequests);
            }
            RequestReceived?.Invoke(request);

            Answer answer;
            if (!Handlers.TryGetValue(request.Path, out var handler))
            {
                answer = Answer.Text(404, "no such path: " + request.Path);
            }
            else if (request.Method != (GetPaths.Contains(request.Path) ? "GET" : "POST"))
            {
                answer = Answer.Text(405, (GetPaths.Contains(request.Path) ? "GET" : "POST") + " expected");
            }
            else
            {
                answer = handler(request);
            }

            var response = context.Response;
            response.StatusCode = answer.StatusCode;
            response.ContentType = answer.ContentType;
            foreach (var header in answer.Headers)
            {
                response.AddHeader(header.Key, header.Value);
            }
            response.ContentLength64 = answer.Body.Length;
            response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
            response.Close();
        }

        private static ReceivedRequest Read(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                body = reader.ReadToEnd();
            }

            var form = new Dictionary<string, string>();
            if (request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                var fields = HttpUtility.ParseQueryString(body);
                foreach (var key in fields.AllKeys.Where(key => key != null))
                {
                    form[key] = fields[key];
                }
            }

            var headers = request.Headers.AllKeys.ToDictionary(name => name, name => request.Headers[name], StringComparer.OrdinalIgnoreCase);

            return new ReceivedRequest(request.HttpMethod, request.Url.AbsolutePath, request.Url.Query, body, form, headers);
        }

        private static int FindFreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
