/*
 * Each access returns a new FormUrlEncodedContentForGoogleAnalyticsBuilder for composing Google
 * Analytics request content.
 */
using Analytics.Google.DSL;

namespace Analytics.Google
{
    internal static class Build
    {
        public static FormUrlEncodedContentForGoogleAnalyticsBuilder HttpContentForGoogleAnalytics => new FormUrlEncodedContentForGoogleAnalyticsBuilder();
    }
}
