// Stands in for the outside web services the code calls: one request the stand-in received.
using System.Collections.Generic;

namespace Servers
{
    public class ReceivedRequest
    {
        public ReceivedRequest(string method, string path, string query, string body,
            IReadOnlyDictionary<string, string> form, IReadOnlyDictionary<string, string> headers)
        {
            Method = method;
            Path = path;
            Query = query;
            Body = body;
            Form = form;
            Headers = headers;
        }

        public string Method { get; }

        public string Path { get; }

        public string Query { get; }

        public string Body { get; }

        /// <summary>
        /// The fields of a form-urlencoded body; empty for any other body.
        /// </summary>
        public IReadOnlyDictionary<string, string> Form { get; }

        /// <summary>
        /// The request headers, names compared without case.
        /// </summary>
        public IReadOnlyDictionary<string, string> Headers { get; }

        public override string ToString()
        {
            return $"{Method} {Path}{Query} {Body}";
        }
    }
}
