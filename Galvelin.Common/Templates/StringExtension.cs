/*
 * String helpers for substring search with a chosen comparison and for turning text into a quoted
 * SQL literal.
 */
using System;

namespace Galvelin.Common.Templates
{
    public static class StringExtension
    {
        public static bool Contains(this string original, string value, StringComparison comparisionType)
        {
            // An empty or null value gives false, unlike string.Contains.
            if (string.IsNullOrEmpty(value))
                return false;

            return original.IndexOf(value, comparisionType) >= 0;
        }

        public static string ToDbSaveString(this string original)
        {
            // Single quotes are doubled, so it's becomes 'it''s'; null becomes the unquoted
            // literal NULL.
            if (original != null)
                return string.Format("'{0}'", original.Replace("'", "''"));
            return "NULL";
        }
    }
}
