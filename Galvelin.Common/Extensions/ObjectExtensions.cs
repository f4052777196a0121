using System;
using System.Globalization;

namespace Galvelin.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Returns the value itself, so a call can guard an assignment. A null value throws
        /// ArgumentNullException with the given parameter name and message.
        /// </summary>
        public static T ThrowIfNull<T>(this T value, string name = null, string message = null)
        {
            if (value == null)
                throw message == null ? new ArgumentNullException(name) : new ArgumentNullException(name, message);

            return value;
        }

        /// <summary>
        /// Formats the value with the invariant culture, so 1.5 always reads "1.5".
        /// </summary>
        public static string ToInvariantString(this object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
