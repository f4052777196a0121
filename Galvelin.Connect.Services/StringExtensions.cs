/*
 * General string helpers: case-aware Replace and Contains, and conversions to nullable date,
 * decimal, int and bool that return null instead of throwing. Also included are trimming and
 * pluralising, number formatting with grouping and two decimals, a Luhn checksum test, a generic
 * enum parser, and a membership test against DefaultEmirateIdNumbersRepository.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;


namespace Galvelin.Connect.Services
{
    public static class StringExtensions
    {
        /// <summary>
        /// A null, empty or whitespace-only Value gives false.
        /// </summary>
        public static bool IsNotNullOrWhiteSpace(this Sourceable<string, string> source)
        {
            return !string.IsNullOrWhiteSpace(source.Value);
        }

        /// <summary>
        /// Scans with IndexOf from just past each match, so inserted text is never scanned again.
        /// Example with OrdinalIgnoreCase, replacing "x" with "-" in "aXbx": the match at 1 appends
        /// "a-", the scan resumes at 2 and finds 3, which appends "b-", and the empty tail gives
        /// "a-b-". A null newValue appends nothing, so each match is removed. An empty oldValue is
        /// rejected because IndexOf would match at the same position forever.
        /// </summary>
        public static string Replace(this string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            if (oldValue == null)
            {
                throw new ArgumentNullException("oldValue");
            }
            if (oldValue == String.Empty)
            {
                throw new ArgumentException("String cannot be of zero length.", "oldValue");
            }

            StringBuilder sb = new StringBuilder();

            int previousIndex = 0;
            int index = s.IndexOf(oldValue, comparisonType);
            while (index != -1)
            {
                sb.Append(s.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                index += oldValue.Length;

                previousIndex = index;
                index = s.IndexOf(oldValue, index, comparisonType);
            }
            sb.Append(s.Substring(previousIndex));

            return sb.ToString();
        }

        /// <summary>
        /// Uses the same argument rules as Replace, so an empty value throws instead of returning
        /// true.
        /// </summary>
        public static bool Contains(this string s, string value, StringComparison comparisonType)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value == String.Empty)
            {
                throw new ArgumentException("String cannot be of zero length.", "value");
            }

            return s.IndexOf(value, comparisonType) >= 0;
        }

        /// <summary>
        /// The input is trimmed and must match dateTimeFormat exactly under the invariant culture.
        /// Blank or non-matching text gives null.
        /// </summary>
        public static DateTime? ToNullableDateTime(this string s, string dateTimeFormat)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            s = s.Trim();
            DateTime result;
            if (!DateTime.TryParseExact(s, dateTimeFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
            {
                return null;
            }
            return result;
        }

        public static decimal? ToNullableDecimal(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            decimal result;

            // NumberStyles.Any with the invariant culture accepts signs, parentheses, exponents
            // and group separators. So "1,234.50" gives 1234.50, "(5)" gives -5, and "1,5" gives
            // 15, because the comma is read as a group separator.
            if (!Decimal.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return null;   
            }
            return result;
        }

        public static int? ToNullableInt(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            int result;
            // Uses the current culture and the integer style, so "12.0" and values beyond the int
            // range give null.
            if (!int.TryParse(s, out result))
            {
                return null;
            }
            return result;
        }

        public static bool? ToNullableBool(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            bool result;
            // Accepts only "true" or "false" in any case; "1" or "yes" gives null.
            if (!bool.TryParse(s, out result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Returns the trimmed text, or null for null, empty or whitespace-only input, so blank
        /// values collapse to null.
        /// </summary>
        public static string Clear(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            s = s.Trim();
            if (!string.IsNullOrWhiteSpace(s))
            {
                return s;
            }
            return null;
        }

        /// <summary>
        /// Adds "s" only when itemQuantity is above 1: ("file", 2) gives "files", while counts of
        /// 1, 0 or less keep "file". The text is trimmed first, and blank text gives null.
        /// </summary>
        public static string AddProperPluralFrom(this string s, int itemQuantity)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            s = s.Trim();
            if (!(itemQuantity > 1))
            {
                return s;
            }
            return s + "s";
        }

        /// <summary>
        /// Text that does not parse as a decimal is returned unchanged. Otherwise the part before
        /// '.' gets comma grouping and the part after it is padded or kept. Examples: "1234.5"
        /// gives "1,234.50", "12" gives "12.00", and ".5" gives "0.50".
        /// </summary>
        public static string GetFormatedNumber(this string number)
        {
            decimal parsedNumber;
            if (!decimal.TryParse(number, out parsedNumber))
            {
                return number;
            }
            var parts = number.Split(new[] {'.'});
            parts[0] = parts[0].IsNullOrEmpty() ? "0" : parts[0];
            // The integer part is parsed as a decimal. The "#,#" format writes zero as empty text,
            // which is why the next line falls back to the raw part.
            var integerPart = decimal.Parse(parts[0]).ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
            integerPart = integerPart.IsNullOrEmpty() ? parts[0] : integerPart;
            var decimalPart = "00";
            if (parts.Count() == 2)
            {
                // A single fractional digit gets a trailing zero. Two or more digits are kept as
                // written with no rounding, so "1.2345" stays "1.2345". An empty fraction, as in
                // "5.", keeps the default "00".
                decimalPart = parts[1].Count() == 1 ? parts[1] + "0" : parts[1].Count() >= 2 ? parts[1] : decimalPart;
            }
            return string.Format("{0}.{1}", integerPart, decimalPart);
        }

        /// <summary>
        /// Returns true when the first character is '@'; empty text returns false before any
        /// indexing.
        /// </summary>
        public static bool IsAtValue(this string s)
        {
            if (s.IsNullOrEmpty())
            {
                return false;
            }
            return s[0] == '@';
        }

        /// <summary>
        /// The regex has no anchors, so the dashed digit groups only need to appear somewhere in s,
        /// and every digit in s then enters the checksum. Doubling starts at the second digit from
        /// the right. With an odd digit count, such as the 15 digits of a bare match, odd indices
        /// are doubled; otherwise even indices are. A doubled value over 9 has 9 subtracted (7
        /// gives 14, then 5), and the total must be a multiple of 10.
        /// </summary>
        public static bool IsValidNumberByLuhnAlgorithm(this string s)
        {
            if (!Regex.IsMatch(s, "[0-9]{3}-[0-9]{4}-[0-9]{7}-[0-9]{1}"))
            {
                return false;
            }
            var digits       = string.Join("", s.ToCharArray().Where(char.IsDigit));
            var numbers      = (from x in digits select (int) char.GetNumericValue(x)).ToList();
            var oddDigits    = numbers.Where((x, i) => i%2 != 0).ToList();
            var evenDigits   = numbers.Where((x, i) => i%2 == 0).ToList();
            if (numbers.Count%2 == 0)
            {
                evenDigits = (from x in evenDigits select x*2 into x select x <= 9 ? x : x - 9).ToList();
            }
            else
            {
                oddDigits = (from x in oddDigits select x * 2 into x select x <= 9 ? x : x - 9).ToList();
            }
            return (evenDigits.Sum() + oddDigits.Sum())%10 == 0;
        }

        public static T ToEnum<T>(this string s) where T : struct, IConvertible
        {
            // The fallback is the member with the smallest numeric value. The Cast<int> call
            // requires T to have int as its underlying type.
            var defaultValue = (T)(object)Enum.GetValues(typeof(T)).Cast<int>().Min();
            if (string.IsNullOrWhiteSpace(s))
            {
                return defaultValue;
            }

            T result;
            // The text is trimmed, and spaces and underscores are removed, before a
            // case-insensitive parse, so "ras_al khaimah" would match a member named RasAlKhaimah.
            // Blank text, unparsable text or numbers that name no member give the fallback.
            if (Enum.TryParse(s.Trim().Replace(" ", "").Replace("_", ""), true, out result))
            {
                if (!Enum.IsDefined(typeof (T), result))
                {
                    return defaultValue;
                }
                return result;
            }
            return defaultValue;
        }

        public static bool IsDefaultEmirateIdNumber(this string s)
        {
            if (!s.IsNullOrEmpty())
            {
                s = s.Trim();
            }
            // Compares the trimmed text with each entry using string equality. Null input stays
            // null and matches only a null entry.
            return Galvelin.Connect.Constants.DefaultEmirateIdNumbersRepository.Any(x => x == s);
        }
    }
}
