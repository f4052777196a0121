/*
 * Gives the current local time by converting UTC into a settable time zone, which starts as the
 * UAE zone.
 */
using System;
using Galvelin.Common.Extensions;

namespace Falcon.Services
{
    public static class DateTimeHelper
    {
        public static void SetTimeZone(TimeZoneInfo timeZone)
        {
            _timeZone = timeZone;
        }

        public static DateTime LocalDateTime => DateTime.UtcNow.FromUtcToLocalDateTime(_timeZone);

        #region Fields
        private static TimeZoneInfo _timeZone = DateTimeZones.UAE_TIME_ZONE;
        #endregion       
    }
}
