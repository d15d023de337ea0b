/*
 * Plain holder of common Amplitude event fields; every property has a public setter, so callers
 * can fill it in any order.
 */
namespace Analytics.Amplitude
{
    public class CommonAmplitudeEventParameters
    {
        public string UserId { get; set; }

        /// <summary>
        /// Stays 0 until set, while the string fields stay null.
        /// </summary>
        public long SessionId { get; set; }

        public string CohortDay { get; set; }

        public string CohortWeek { get; set; }

        public string Language { get; set; }

        public string Country { get; set; }

        public string Region { get; set; }

        public string City { get; set; }

        public string AppVersion { get; set; }

        public string OsVersion { get; set; }

        public string ShortAppName { get; set; }
    }
}
