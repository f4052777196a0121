using System;
using System.Globalization;

namespace Galvelin.Connect.Services
{
    /// <summary>
    /// The forms the database repositories call on column values (object) and on strings. A value
    /// is read through its invariant text, so DBNull and blank text give null.
    /// </summary>
    internal static class DataReaderValueExtensions
    {
        public static decimal? ToNullableDecimal(this object value)
        {
            return StringExtensions.ToNullableDecimal(ToText(value));
        }

        public static DateTime? ToNullableDateTime(this object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            DateTime result;
            var text = StringExtensions.Clear(ToText(value));
            return text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : (DateTime?)null;
        }

        public static string Clear(this object value)
        {
            return StringExtensions.Clear(ToText(value));
        }

        public static bool IsNullOrWhiteSpace(this string s)
        {
            return string.IsNullOrWhiteSpace(s);
        }

        private static string ToText(object value)
        {
            return value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
