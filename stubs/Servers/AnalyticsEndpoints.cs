// Stands in for the analytics services the code posts to: the Google Analytics collect endpoint
// and the vendor's JSON event receiver. Each answer is computed from the request.
using System;
using System.Linq;
using System.Text.Json;

namespace Servers
{
    public static class AnalyticsEndpoints
    {
        private static readonly string[] RequiredHitFields = { "v", "tid", "cid", "t" };

        /// <summary>
        /// A 1x1 transparent GIF, what the collector answers to an accepted hit.
        /// </summary>
        private static readonly byte[] Pixel = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

        /// <summary>
        /// POST /collect: a form-encoded event hit; accepted when the protocol fields are present.
        /// </summary>
        public static Answer Collect(ReceivedRequest request)
        {
            var missing = RequiredHitFields.Where(field => !request.Form.TryGetValue(field, out var value) || string.IsNullOrEmpty(value)).ToList();
            if (missing.Count > 0)
            {
                return Answer.Text(400, "missing hit fields: " + string.Join(", ", missing));
            }

            return new Answer(200, "image/gif", Pixel);
        }

        /// <summary>
        /// POST of a JSON array of events; answers how many events it took.
        /// </summary>
        public static Answer ReceiveEvents(ReceivedRequest request)
        {
            try
            {
                using (var document = JsonDocument.Parse(request.Body))
                {
                    if (document.RootElement.ValueKind != JsonValueKind.Array)
                    {
                        return Answer.Text(400, "{\"error\":\"a JSON array of events is expected\"}", "application/json");
                    }

                    return Answer.Text(200, $"{{\"received\":{document.RootElement.GetArrayLength()}}}", "application/json");
                }
            }
            catch (JsonException exception)
            {
                return Answer.Text(400, JsonSerializer.Serialize(new { error = exception.Message }), "application/json");
            }
        }
    }
}
