using System;
using System.Globalization;
using Force.DeepCloner;

namespace Galvelin.Common.Templates
{
    public static class ConversionExtensions
    {
        /// <summary>
        /// Converts a scalar read from a database, such as the decimal that "Select @@Identity"
        /// gives, to T (int, long, int?, string ...). Null and DBNull give default(T).
        /// </summary>
        public static T ConvertType<T>(this object value)
        {
            if (value == null || value == DBNull.Value)
                return default(T);

            if (value is T)
                return (T)value;

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// ISO 8601 with milliseconds and no zone, for example 2020-01-31T13:45:00.000.
        /// </summary>
        public static string ToISO8601Format(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A deep copy of the whole object graph; shared and circular references are kept as such
        /// within the copy.
        /// </summary>
        public static T Copy<T>(this T source)
        {
            return source.DeepClone();
        }
    }
}
