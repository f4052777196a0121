/*
 * Each parser first passes its input through ToTrimmedText, which renders it as invariant-culture
 * text and turns null, DBNull or whitespace-only values into null; only a successful TryParse on
 * that text yields a value.
 */
using System;
using System.Globalization;

namespace Galvelin.Common.Extensions
{
    /// <summary>
    /// Parses text (or a value read from a database) under the invariant culture. Null, DBNull,
    /// blank or unparsable input gives null.
    /// </summary>
    public static class StringExtensions
    {
        public static int? ToNullableInteger(this object value)
        {
            int result;
            var text = ToTrimmedText(value);
            // NumberStyles.Integer allows a sign but no group separators or decimals, so "-42"
            // gives -42 while "1,000", "1.5" and "3000000000" (past the int range) give null.
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int?)null;
        }

        public static long? ToNullableLong(this object value)
        {
            long result;
            var text = ToTrimmedText(value);
            return text != null && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (long?)null;
        }

        public static bool? ToNullableBoolean(this object value)
        {
            bool result;
            var text = ToTrimmedText(value);
            // Only "true" or "false", in any letter case, parse; "1" or "yes" give null.
            return text != null && bool.TryParse(text, out result) ? result : (bool?)null;
        }

        private static string ToTrimmedText(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;

            // A boxed double 1.5 becomes "1.5" whatever the current culture, so the integer
            // parsers give null for it.
            var text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            return text.Length == 0 ? null : text;
        }
    }
}
