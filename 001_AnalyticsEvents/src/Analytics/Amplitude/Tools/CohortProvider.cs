/*
 * Turns one fixed startup moment into two text labels: the calendar day it fell on and the
 * Monday-to-Sunday week containing it, both written as day.month.year.
 */
using System;

namespace Analytics.Amplitude.Tools {
    public class CohortProvider {
        private readonly DateTime _applicationStartupDateTime;

        public CohortProvider(DateTime applicationStartupDateTime) {
            _applicationStartupDateTime = applicationStartupDateTime;
        }

        public string GetCohortWeek() {
            // The week runs Monday to Sunday, so a Wednesday 15.05.2024 start yields
            // "13.05.2024-19.05.2024".
            var startOfWeek = _applicationStartupDateTime.StartOfWeek(DayOfWeek.Monday);
            return $"{startOfWeek:dd.MM.yyyy}-{startOfWeek.AddDays(6):dd.MM.yyyy}";
        }

        public string GetCohortDay() {
            // Only the date parts are formatted, so the time of day never changes this label.
            return $"{_applicationStartupDateTime:dd.MM.yyyy}";
        }
    }
}
