// Replaces part of the maker's shared framework: a handler that names the calling program and its
// version in the User-Agent of every request, in front of the default HTTP handler.
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Tools.Web
{
    public class ProgramIdentificatorHandler : DelegatingHandler
    {
        public ProgramIdentificatorHandler() : base(new HttpClientHandler())
        {
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            request.Headers.UserAgent.Add(new ProductInfoHeaderValue(program.Name, program.Version?.ToString()));
            return base.SendAsync(request, cancellationToken);
        }
    }
}
