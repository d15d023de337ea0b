// Stands in for the outside web services the code calls: the answer a stand-in endpoint computed.
using System.Collections.Generic;
using System.Text;

namespace Servers
{
    public class Answer
    {
        public Answer(int statusCode, string contentType, byte[] body, IReadOnlyDictionary<string, string> headers = null)
        {
            StatusCode = statusCode;
            ContentType = contentType;
            Body = body;
            Headers = headers ?? new Dictionary<string, string>();
        }

        public int StatusCode { get; }

        public string ContentType { get; }

        public byte[] Body { get; }

        public IReadOnlyDictionary<string, string> Headers { get; }

        public static Answer Text(int statusCode, string text, string contentType = "text/plain")
        {
            return new Answer(statusCode, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        public static Answer Redirect(int statusCode, string location, IDictionary<string, string> headers)
        {
            return new Answer(statusCode, null, new byte[0], new Dictionary<string, string>(headers) { ["Location"] = location });
        }
    }
}
