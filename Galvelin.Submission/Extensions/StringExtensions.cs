/*
 * String helpers that normalize input text: names stripped of digits and whitespace and
 * uppercased, digit extraction, ID hyphenation, three-digit country codes and Yes/No resident
 * flags. Most return null or 0 on null or empty input instead of throwing. The Sourceable
 * overloads keep the source and return the input unchanged when they have nothing to do.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect.Services;

namespace Galvelin.Submission.Extensions
{
    public static class StringExtensions
    {
        private const int CountryCodeLength = 3;

        /// <summary>
        /// Digits are removed and the ends trimmed first, then all whitespace is removed, so "Al 12
        /// Noor" becomes "ALNOOR".
        /// </summary>
        public static string ToOptimizedName(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return null;
            }

            return Regex.Replace(text.ToTextOnly().ToUpperInvariant(), "\\s+", string.Empty, RegexOptions.CultureInvariant);
        }

        public static string ToTextOnly(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return null;
            }

            return Regex.Replace(text, @"\d+", string.Empty, RegexOptions.CultureInvariant).Trim();
        }

        public static int ToNumberOnly(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return 0;
            }

            // Every non-digit is removed, so "A-12 b3" parses as 123; a digit run longer than
            // Int32 allows makes int.Parse throw OverflowException.
            var result = Regex.Replace(text, @"[^\d]+", string.Empty, RegexOptions.CultureInvariant);
            // Text with no digits at all, such as "abc", gives 0, the same result as empty input.
            if (string.IsNullOrEmpty(result))
            {
                return 0;
            }

            return int.Parse(result);
        }

        public static string ToOptimizedWithoutSpaces(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return null;
            }

            return Regex.Replace(text.Clear().ToUpperInvariant(), "\\s+", string.Empty, RegexOptions.CultureInvariant);
        }

        public static Sourceable<string, string> ToAlphaNumericOnly(this Sourceable<string, string> input)
        {
            if (input.Value.IsNullOrEmpty())
            {
                return input;
            }

            // Only ASCII letters and digits are kept, then the result is uppercased; the original
            // source is carried over.
            var rgx = new Regex("[^a-zA-Z0-9]");
            return new Sourceable<string, string>(input.Source, rgx.Replace(input, "").ToUpper());
        }

        public static string ToEIdShort(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return null;
            }

            // Inverse of ToEIdFormatted: "123-4567-8901234-5" becomes "123456789012345".
            return text?.Replace("-", "");
        }

        public static string ToEIdFormatted(this string text)
        {
            if (text.IsNullOrEmpty())
            {
                return null;
            }

            // Expects at least 15 characters laid out 3-4-7-1, so "123456789012345" becomes
            // "123-4567-8901234-5". A shorter value makes Substring throw
            // ArgumentOutOfRangeException, and characters after the fifteenth are dropped.
            return $"{text.Substring(0, 3)}-{text.Substring(3, 4)}-{text.Substring(7, 7)}-{text.Substring(14, 1)}";
        }

        public static Sourceable<string, string> ToNormalizedCountryCode(this Sourceable<string, string> item)
        {
            if (item.Value.IsNullOrEmpty())
            {
                return item;
            }
            // Values containing any non-digit, such as "+91" or "IND", are returned untouched.
            if (!item.Value.All(char.IsDigit))
            {
                return item;
            }
            var codeLen = item.Value.Length;
            if (codeLen == CountryCodeLength)
            {
                return item;
            }
            var source = item.Source;
            var value = item.Value;
            // Left-pads with zeros to three digits: "7" becomes "007" and "91" becomes "091".
            if (codeLen < CountryCodeLength)
            {
                var padLen = CountryCodeLength - codeLen;
                for (var i = 0; i < padLen; i++)
                {
                    value = value.Insert(0, "0");
                }
            }
            // Strips only leading zeros, at most as many as the excess length, and stops at the
            // first non-zero digit. So "0091" becomes "091" and "00012" becomes "012", but "01234"
            // only becomes "1234", and "1234" stays four digits.
            if (codeLen > CountryCodeLength)
            {
                var trimLen = codeLen - CountryCodeLength;
                for (var i = 0; i < trimLen; i++)
                {
                    if (value[0] != '0')
                    {
                        break;
                    }
                    value = value.Remove(0, 1);
                }
            }

            return new Sourceable<string, string>(source, value);
        }

        public static bool? ToIsResident(this string text, bool isMandatory)
        {
            if (text.IsNullOrEmpty())
            {
                if (isMandatory)
                {
                    throw new ArgumentException("Is Resident column may not be empty. The allowed values are Yes/No or True/False.");
                }
                return null;
            }

            // Matching ignores case after trimming, so " yes " and "True" are both accepted.
            text = text.Trim();

            switch (text.ToUpper())
            {
                case "TRUE":
                    return true;

                case "FALSE":
                    return false;

                case "YES":
                    return true;

                case "NO":
                    return false;
            }

            // An unrecognized value always throws. isMandatory only changes the message here;
            // above, it decides whether empty input throws or gives null.
            if (isMandatory)
            {
                throw new ArgumentException($"Is Resident column may have values Yes/No, or True/False. Value '{text}' is not supported.");
            }
            throw new ArgumentException($"Is Resident column may have values Yes/No, or True/False, or be empty. Value '{text}' is not supported.");
        }
    }
}
