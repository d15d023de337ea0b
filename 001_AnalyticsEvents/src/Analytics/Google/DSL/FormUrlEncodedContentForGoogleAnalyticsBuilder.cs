/*
 * Gathers Google Analytics event-hit fields through chained With calls and turns them into a
 * form-encoded request body when the builder is implicitly converted to FormUrlEncodedContent.
 * Each setter stores its value and returns the same builder, so calls can come in any order, and a
 * repeated call replaces the earlier value. Text fields are cut to ASCII byte limits when they are
 * set, not at conversion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace Analytics.Google.DSL
{
    internal class FormUrlEncodedContentForGoogleAnalyticsBuilder
    {
        private string _trackingId;
        private string _clientId;
        private string _category;
        private string _action;
        private string _label;
        private IList<string> _customDimensions;
        private string _sessionControl;

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithTrackingId(string trackingId)
        {
            _trackingId = trackingId;

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithClientId(string clientId)
        {
            _clientId = clientId;

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCategory(string category)
        {
            // Category is capped at 150 bytes, while action, label and each custom dimension are
            // capped at 500.
            _category = TrimStringToFitASCIIBytesLength(category, 150);

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithAction(string action)
        {
            _action = TrimStringToFitASCIIBytesLength(action, 500);

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithLabel(string label)
        {
            _label = TrimStringToFitASCIIBytesLength(label, 500);

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCustomDimensions(IList<string> customDimensions)
        {
            // A null list stays null and yields no cd parameters. ToList makes a trimmed copy, so
            // later changes to the caller's list are not seen.
            _customDimensions = customDimensions?.Select(cd => TrimStringToFitASCIIBytesLength(cd, 500))
                                                 .ToList();

            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithSessionControl(string sessionControl)
        {
            _sessionControl = sessionControl;

            return this;
        }

        /// <summary>
        /// Removes characters from the end one at a time until Encoding.ASCII counts at most length
        /// bytes; null or empty input is returned unchanged. With a limit of 150, a 160-character
        /// ASCII category keeps its first 150 characters.
        /// </summary>
        private string TrimStringToFitASCIIBytesLength(string source, int length)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            var chars = source.ToCharArray();

            var end = chars.Length;
            while (Encoding.ASCII.GetByteCount(chars, 0, end) > length)
            {
                end--;
            }

            return new string(chars, 0, end);
        }

        public static implicit operator FormUrlEncodedContent(FormUrlEncodedContentForGoogleAnalyticsBuilder builder)
        {
            // Version 1, hit type event, tracking id, client id, category and action are always
            // sent; the pairs below are appended only when their field is non-null.
            var data = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", "1"),
                new KeyValuePair<string, string>("t", "event"),
                new KeyValuePair<string, string>("tid", builder._trackingId),
                new KeyValuePair<string, string>("cid", builder._clientId),
                new KeyValuePair<string, string>("ec", builder._category),
                new KeyValuePair<string, string>("ea", builder._action)
            };

            if (builder._label != null)
            {
                data.Add(new KeyValuePair<string, string>("el", builder._label));
            }

            if (builder._customDimensions != null)
            {
                // Numbers follow list position starting at 1, so ["a", "b"] becomes cd1=a and
                // cd2=b; the counter advances as AddRange enumerates the query.
                var customDimensionIndex = 1;
                var customDimensionPairs = builder._customDimensions
                                                  .Select(customDimension => new KeyValuePair<string, string>($"cd{customDimensionIndex++}", customDimension));
                data.AddRange(customDimensionPairs);
            }

            if (builder._sessionControl != null)
            {
                data.Add(new KeyValuePair<string, string>("sc", builder._sessionControl));
            }

            return new FormUrlEncodedContent(data);
        }
    }
}
