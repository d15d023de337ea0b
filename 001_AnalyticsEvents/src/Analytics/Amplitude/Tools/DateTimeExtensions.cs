/*
 * Rolls a date back to the first day of its week, for any chosen starting weekday.
 */
using System;

namespace Analytics.Amplitude.Tools {
    public static class DateTimeExtensions {
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek) {
            int diff = (int) dt.DayOfWeek - (int) startOfWeek;
            if (diff < 0) {
                // Wraps negative gaps: a Sunday (0) with a Monday (1) start gives -1, plus 7 is 6
                // days back.
                diff += 7;
            }
            return dt.AddDays(-1 * diff).Date;
        }
    }
}
