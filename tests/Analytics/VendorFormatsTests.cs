/*
 * Checks two formatting rules with fixed inputs: the cohort labels built from a date, and the JSON
 * produced by DravotoAnalyticsEvent.
 */
using System;
using Analytics.Amplitude.Tools;
using Analytics.Dravoto;
using Xunit;

namespace Tests.Analytics
{
    public class VendorFormatsTests
    {
        [Fact]
        public void CohortLabelsNameTheDayAndTheMondayToSundayWeek()
        {
            // 19 May 2024 is a Sunday, and 23:30 keeps the same day, so the week runs from Monday
            // 13.05 to that Sunday.
            var sunday = new CohortProvider(new DateTime(2024, 5, 19, 23, 30, 0));

            Assert.Equal("19.05.2024", sunday.GetCohortDay());
            Assert.Equal("13.05.2024-19.05.2024", sunday.GetCohortWeek());
        }

        [Fact]
        public void VendorJsonUsesItsNamesAndLeavesOutNulls()
        {
            Assert.Equal("{\"user_guid\":\"user-1\",\"event_type\":\"launch\",\"event_description\":{\"version\":\"1.2\"}}",
                new DravotoAnalyticsEvent("user-1", "launch", new { version = "1.2" }).ToJson());
            // A null description omits the event_description key entirely rather than writing
            // null.
            Assert.Equal("{\"user_guid\":\"user-1\",\"event_type\":\"launch\"}", new DravotoAnalyticsEvent("user-1", "launch", null).ToJson());
        }
    }
}
