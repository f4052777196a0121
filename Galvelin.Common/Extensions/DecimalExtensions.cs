/*
 * Formats decimals with the invariant culture, using a chosen minimum number of decimal places up
 * to a cap of 28, optionally with thousands separators.
 */
using System.Globalization;

namespace Galvelin.Common.Extensions
{
    public static class DecimalExtensions
    {
        private const string FORMAT_COMMA_TEMPLATE = "#,0.{0}";
        private const string FORMAT_TEMPLATE = "#0.{0}";
        private const int DEFAULT_DECIMALS_PLACES = 2;
        private const int MAX_COUNT_OF_DECIMAL_PLACES = 28;

        /// <summary>
        /// A null value gives an empty string.
        /// </summary>
        public static string ToFormattedString(this decimal? d, int decimalPlaces = DEFAULT_DECIMALS_PLACES, bool useThousandSeparator = false)
        {
            if (d.HasValue)
            { 
                return ToFormattedString(d.Value, decimalPlaces, useThousandSeparator);
            }
            return string.Empty;
        }

        public static string ToFormattedString(this decimal d, int decimalPlaces = DEFAULT_DECIMALS_PLACES, bool useThousandSeparator = false)
        {
            // decimalPlaces is clamped to 0..28, which is decimal's maximum scale.
            if (decimalPlaces > MAX_COUNT_OF_DECIMAL_PLACES)
                decimalPlaces = MAX_COUNT_OF_DECIMAL_PLACES;

            if (decimalPlaces < 0)
                decimalPlaces = 0;                

            string format = string.Format(useThousandSeparator ? FORMAT_COMMA_TEMPLATE : FORMAT_TEMPLATE,
               new string('0', decimalPlaces)
           );

            // Required zeros are followed by optional '#' digits. With 2 places and separators the
            // format is "#,0.00" plus 26 '#', so 1234.5 prints 1,234.50 and 1.23456 prints
            // 1.23456.
            format += new string('#', MAX_COUNT_OF_DECIMAL_PLACES - decimalPlaces);

            return d.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
