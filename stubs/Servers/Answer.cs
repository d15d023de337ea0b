// Stands in for the outside web services the code calls: the answer a stand-in endpoint computed.
using System.Text;

namespace Servers
{
    public class Answer
    {
        public Answer(int statusCode, string contentType, byte[] body)
        {
            StatusCode = statusCode;
            ContentType = contentType;
            Body = body;
        }

        public int StatusCode { get; }

        public string ContentType { get; }

        public byte[] Body { get; }

        public static Answer Text(int statusCode, string text, string contentType = "text/plain")
        {
            return new Answer(statusCode, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }
    }
}
