/*
 * Enumerates the calendar days or the hour steps between two times, including the end.
 */
using System;
using System.Collections.Generic;

namespace Galvelin.Common.Helpers
{
    public static class DateTimeHelper
    {
        public static IEnumerable<DateTime> EachDays(DateTime fromTime, DateTime toTime) {
            // Equal inputs yield nothing, though the loop would otherwise yield one day.
            if (fromTime.Equals(toTime)) {
                yield break;
            }

            for (var dayTime = fromTime.Date; dayTime.Date <= toTime.Date; dayTime = dayTime.AddDays(1)) {
                yield return dayTime;
            }
        }

        public static IEnumerable<DateTime> EachHours(DateTime fromTime, DateTime toTime) {
            if (fromTime.Equals(toTime)) {
                yield break;
            }

            // Steps keep fromTime's minutes: 10:30 to 12:00 yields 10:30 and 11:30.
            for (var hourTime = fromTime; hourTime <= toTime; hourTime = hourTime.AddHours(1)) {
                yield return hourTime;
            }
        }
    }
}
