/*
 * Formats DateTime values as text with the invariant culture and converts wall-clock times between
 * a given time zone and UTC. It also supplies named format patterns and two fixed time zones. Each
 * format and conversion method has a nullable overload that returns null when no value is present.
 * The DateTimeFormats constants can serve as the dateTimeFormat argument of ToFormattedString, and
 * FormatsList gathers them for code that tries several patterns in turn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Galvelin.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The invariant culture keeps month names, day names and separators fixed whatever the
        /// thread culture, so "dd-MMM-yyyy" always gives a three-letter English month such as Mar.
        /// </summary>
        public static string ToFormattedString(this DateTime dt, string dateTimeFormat) {
            return dt.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A missing value gives null rather than an empty string, unlike the decimal formatter.
        /// </summary>
        public static string ToFormattedString(this DateTime? dt, string dateTimeFormat) {
            if (!dt.HasValue) {
                return null;
            }

            return dt.Value.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value is read as a wall-clock time in timeZoneInfo. Forcing Kind to Unspecified
        /// stops ConvertTimeToUtc from throwing when the input is marked Local or Utc and the zone
        /// differs. For example, 12:00 read in the Riyadh zone (UTC+3) comes back as 09:00 UTC.
        /// </summary>
        public static DateTime FromDateTimeInTargetTimezoneToUtc(this DateTime dt, TimeZoneInfo timeZoneInfo) {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dt, DateTimeKind.Unspecified), timeZoneInfo);
        }

        public static DateTime? FromDateTimeInTargetTimezoneToUtc(this DateTime? dt, TimeZoneInfo timeZoneInfo) {
            if (!dt.HasValue) {
                return null;
            }

            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dt.Value, DateTimeKind.Unspecified), timeZoneInfo);
        }

        /// <summary>
        /// Forcing Kind to Unspecified makes ConvertTimeFromUtc treat the value as UTC even if it
        /// was marked Local, where it would otherwise throw. For example, 09:00 UTC in the Dubai
        /// zone (UTC+4) gives 13:00.
        /// </summary>
        public static DateTime FromUtcToLocalDateTime(this DateTime dt, TimeZoneInfo timeZoneInfo) {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt, DateTimeKind.Unspecified), timeZoneInfo);
        }

        public static DateTime? FromUtcToLocalDateTime(this DateTime? dt, TimeZoneInfo timeZoneInfo) {
            if (!dt.HasValue) {
                return null;
            }

            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt.Value, DateTimeKind.Unspecified), timeZoneInfo);
        }
    }

    public class DateTimeFormats
    {
        public const string DATE_FORMAT_DD_MMM_YYYY = "dd-MMM-yyyy";
        public const string DATE_TIME_FORMAT_DD_MMM_YYYY_HH_MM = "dd-MMM-yyyy HH:mm";
        public const string DATE_TIME_FORMAT_DD_MMM_YYYY_HH_MM_SS = "dd-MMM-yyyy HH:mm:ss";
        public const string DATE_FORMAT_DD_MM_YYYY = "dd/MM/yyyy";
        public const string DATE_TIME_FORMAT_DD_MM_YYYY_HH_MM = "dd/MM/yyyy HH:mm";
        public const string DATE_TIME_FORMAT_DD_MM_YYYY_HH_MM_SS = "dd/MM/yyyy HH:mm:ss";
        public const string DATE_FORMAT_DD_MM_YYYY_WITH_DASH = "dd-MM-yyyy";
        public const string DATE_FORMAT_DD_MMM_YY = "dd-MMM-yy";
        public const string DATE_TIME_FORMAT_DD_MMM_YY_HH_MM = "dd-MMM-yy HH:mm";
        public const string DATE_TIME_FORMAT_YYYY_MM_DD = "yyyy-MM-dd";
        public const string DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM = "yyyy-MM-dd HH:mm";
        public const string DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_SS = "yyyy-MM-dd HH:mm:ss";
        public const string DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_SS_FFF = "yyyy-MM-dd HH:mm:ss.fff";
        public const string DATE_TIME_FORMAT_DD_MM_YYY_HH_MM = "dd-MM-yyyy HH:mm";
        public const string DATE_TIME_FORMAT_DDMMYYYY = "ddMMyyyy";
        public const string DATE_TIME_FORMAT_DDMMYYYY_HH_MM = "ddMMyyyy HH:mm";
        /// <summary>
        /// Under the invariant culture, "dddd" and "MMMM" render full English day and month names.
        /// </summary>
        public const string DATE_TIME_FORMAT_DDDD_MMMM_DD_YYYY_HH_MM_SS = "dddd, MMMM dd, yyyy HH:mm:ss";
        public const string DATE_TIME_FORMAT_DDDDD_DD_MMMM_YYYY = "dddd, dd MMMM yyyy";
        /// <summary>
        /// An underscore separates hours and minutes, so 14:05 renders as 14_05.
        /// </summary>
        public const string DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_WITH_UNSERSCORE = "yyyy-MM-dd HH_mm";
        /// <summary>
        /// This is the same pattern as DATE_FORMAT_DD_MMM_YY, so FormatsList holds "dd-MMM-yy"
        /// twice.
        /// </summary>
        public const string DATE_TIME_FORMAT_DD_MMM_YY = "dd-MMM-yy";
        public const string DATE_TIME_FORMAT_DDMMYYYYHH_MM = "ddMMyyyyHH:mm";
        public const string DATE_TIME_FORMAT_DDMMYYYY_HHMM = "ddMMyyyy:HHmm";
        /// <summary>
        /// "T" is copied literally. "zzz" writes the local machine's offset as +hh:mm, not one
        /// taken from the value's Kind or from a zone passed to the conversion methods.
        /// </summary>
        public const string DATE_TIME_FORMAT_YYYY_MM_DDTHH_MM_SS_FFFZZZ = "yyyy-MM-ddTHH:mm:ss.fffzzz";

        /// <summary>
        /// Lists every constant above in declaration order. It is a mutable static list shared by
        /// all callers.
        /// </summary>
        public static readonly List<string> FormatsList = new List<string> {
            DATE_FORMAT_DD_MMM_YYYY,
            DATE_TIME_FORMAT_DD_MMM_YYYY_HH_MM,
            DATE_TIME_FORMAT_DD_MMM_YYYY_HH_MM_SS,
            DATE_FORMAT_DD_MM_YYYY,
            DATE_TIME_FORMAT_DD_MM_YYYY_HH_MM,
            DATE_TIME_FORMAT_DD_MM_YYYY_HH_MM_SS,
            DATE_FORMAT_DD_MM_YYYY_WITH_DASH,
            DATE_FORMAT_DD_MMM_YY,
            DATE_TIME_FORMAT_DD_MMM_YY_HH_MM,
            DATE_TIME_FORMAT_YYYY_MM_DD,
            DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM,
            DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_SS,
            DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_SS_FFF,
            DATE_TIME_FORMAT_DD_MM_YYY_HH_MM,
            DATE_TIME_FORMAT_DDMMYYYY,
            DATE_TIME_FORMAT_DDMMYYYY_HH_MM,
            DATE_TIME_FORMAT_DDDD_MMMM_DD_YYYY_HH_MM_SS,
            DATE_TIME_FORMAT_DDDDD_DD_MMMM_YYYY,
            DATE_TIME_FORMAT_YYYY_MM_DD_HH_MM_WITH_UNSERSCORE,
            DATE_TIME_FORMAT_DD_MMM_YY,
            DATE_TIME_FORMAT_DDMMYYYYHH_MM,
            DATE_TIME_FORMAT_DDMMYYYY_HHMM,
            DATE_TIME_FORMAT_YYYY_MM_DDTHH_MM_SS_FFFZZZ
        };
    }

    public static class DateTimeZones
    {
        /// <summary>
        /// Resolved once, when the class is first used. If neither id exists, the lookup exception
        /// surfaces wrapped in a TypeInitializationException.
        /// </summary>
        public static readonly TimeZoneInfo SAUDI_ARABIA_TIME_ZONE = FindTimeZone("Arab Standard Time", "Asia/Riyadh");
        public static readonly TimeZoneInfo UAE_TIME_ZONE = FindTimeZone("Arabian Standard Time", "Asia/Dubai");

        // Windows knows the zones by their Windows ids, other systems (Mono) only by their IANA ids.
        private static TimeZoneInfo FindTimeZone(string windowsId, string ianaId)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(windowsId);
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.FindSystemTimeZoneById(ianaId);
            }
        }
    }
}
