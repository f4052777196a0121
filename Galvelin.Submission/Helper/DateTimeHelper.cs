using System;
using System.Globalization;

namespace Galvelin.Submission.Helper
{
    /// <summary>
    /// Reads a date written as text in a workbook cell.
    /// </summary>
    public static class DateTimeHelper
    {
        private static readonly string[] Formats =
        {
            "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy", "dd-MM-yyyy HH:mm", "dd-MM-yyyy",
            "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd"
        };

        /// <summary>
        /// The regulators' day-first forms are tried first, then the current culture. Null for empty
        /// or unreadable text.
        /// </summary>
        public static DateTime? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            if (DateTime.TryParseExact(text.Trim(), Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            return null;
        }
    }
}
