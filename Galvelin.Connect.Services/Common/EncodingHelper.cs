/*
 * Guesses the text encoding of a byte buffer. DetectEncoding runs its tests in a fixed order and
 * stops at the first that gives an answer: a byte order mark through CheckBom, then UTF-16
 * line-break pairs, then the share of zero bytes at even and odd offsets, then a UTF-8 structure
 * scan that also recognises pure ASCII. If none of these answers, it falls back to
 * Encoding.Default. The class keeps no state between calls.
 */
using System;
using System.Text;
using Galvelin.Connect.Services.Common.Contracts;

namespace Galvelin.Connect.Services.Common
{
    public class EncodingHelper : IEncodingHelper
    {
        /// <summary>
        /// Share of byte pairs that must have a zero in the expected half of a UTF-16 unit, while
        /// the unexpected threshold below is the most the other half may have.
        /// </summary>
        private const Double UTF_16_EXPECTED_NULL_THRESHOLD = 0.7;
        private const Double UTF_16_UNEXPECTED_NULL_THRESHOLD = 0.1;

        private readonly Byte[] _utf32Bom = { 0, 0, 0xFE, 0xFF };
        private readonly Byte[] _utf16BeBom = { 0xFE, 0xFF };
        private readonly Byte[] _utf16LeBom = { 0xFF, 0xFE };
        private readonly Byte[] _utf8Bom = { 0xEF, 0xBB, 0xBF };
        private readonly Byte[] _utf7Bom = { 0x2B, 0x2F, 0x76 };

        public Encoding CheckBom(byte[] buffer)
        {
            var bufferLength = buffer?.Length;

            if (bufferLength == null || bufferLength == 0)
                return null;

            // The UTF-32 check must come first. 00 00 FE FF is the big-endian form, so a
            // big-endian UTF-32 encoding is returned.
            if (bufferLength >= _utf32Bom.Length
                && buffer[0] == _utf32Bom[0] && buffer[1] == _utf32Bom[1] && buffer[2] == _utf32Bom[2] && buffer[3] == _utf32Bom[3])
                return new UTF32Encoding(true, true);

            if (bufferLength >= _utf16LeBom.Length
                && buffer[0] == _utf16LeBom[0] && buffer[1] == _utf16LeBom[1])
                return Encoding.Unicode;

            if (bufferLength >= _utf16BeBom.Length
                && buffer[0] == _utf16BeBom[0] && buffer[1] == _utf16BeBom[1])
                return Encoding.BigEndianUnicode;

            if (bufferLength >= _utf8Bom.Length
                && buffer[0] == _utf8Bom[0] && buffer[1] == _utf8Bom[1] && buffer[2] == _utf8Bom[2])
                return Encoding.UTF8;

            if (bufferLength >= _utf7Bom.Length
                && buffer[0] == _utf7Bom[0] && buffer[1] == _utf7Bom[1] && buffer[2] == _utf7Bom[2])
                return Encoding.UTF7;

            return null;
        }

        public Encoding DetectEncoding(byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
                return null;

            var encoding = CheckBom(buffer);
            if (encoding != null)
                return encoding;

            encoding = CheckUtf16NewlineChars(buffer, buffer.Length);
            if (encoding != null)
                return encoding;

            encoding = CheckUtf16Ascii(buffer, buffer.Length);
            if (encoding != null)
                return encoding;

            encoding = CheckUtf8OrAscii(buffer, buffer.Length);

            // Encoding.Default is never null, so a non-empty buffer that fails every test still
            // gets an encoding.
            return encoding ?? Encoding.Default;
        }

        /// <summary>
        /// Counts byte pairs that look like a UTF-16 CR or LF: zero first (nullLF, big-endian
        /// layout) or zero second (nullCR, little-endian layout). Seeing both layouts returns null
        /// at once, and otherwise more than one match is needed, so a single stray pair decides
        /// nothing.
        /// </summary>
        private static Encoding CheckUtf16NewlineChars(byte[] buffer, int size)
        {
            if (size < 2)
                return null;

            // Lowers the bound so the second read of each pair stays inside the array; with size 5
            // the pairs are 0-1 and 2-3 and the last byte is skipped.
            size--;
            var nullLF = 0;
            var nullCR = 0;
            var i = 0;

            while (i < size)
            {
                var c1 = buffer[i++];
                var c2 = buffer[i++];

                if (c1 == 0 && (c2 == '\n' || c2 == '\r'))
                    nullLF++;
                else if (c2 == 0 && (c1 == '\n' || c1 == '\r'))
                    nullCR++;

                if (nullLF > 0 && nullCR > 0)
                    return null;
            }

            if (nullCR > 1)
                return Encoding.Unicode;

            return nullLF <= 1 ? null : Encoding.BigEndianUnicode;
        }

        /// <summary>
        /// Scales each zero count by 2/size, giving the share of pairs with a zero at that
        /// position. Example: 61 00 62 00 gives odd 2*2/4 = 1.0, above 0.7, and even 0, below 0.1,
        /// so Encoding.Unicode is returned.
        /// </summary>
        private static Encoding CheckUtf16Ascii(byte[] buffer, int size)
        {
            var evenZero = 0;
            var oddZero = 0;

            for (var i = 0; i < size; i += 2)
                if (buffer[i] == 0)
                    evenZero++;

            for (var i = 1; i < size; i += 2)
                if (buffer[i] == 0)
                    oddZero++;

            var zeroesOddNotEven = oddZero * 2.0 / size;
            var zeroesEvenNotOdd = evenZero * 2.0 / size;

            if (zeroesEvenNotOdd < UTF_16_UNEXPECTED_NULL_THRESHOLD && zeroesOddNotEven > UTF_16_EXPECTED_NULL_THRESHOLD)
                return Encoding.Unicode;

            return zeroesOddNotEven < UTF_16_UNEXPECTED_NULL_THRESHOLD && zeroesEvenNotOdd > UTF_16_EXPECTED_NULL_THRESHOLD ? Encoding.BigEndianUnicode : null;
        }

        /// <summary>
        /// Each lead byte sets how many continuation bytes in 0x80 to 0xBF must follow, and any
        /// other lead or continuation value returns null. Leads C0, C1 and F5 to FF are rejected.
        /// ascii turns false once a continuation byte is read, so bytes that are all 0x7F or below
        /// give Encoding.ASCII. C3 A9 is one lead with one valid continuation, which gives UTF8.
        /// </summary>
        private static Encoding CheckUtf8OrAscii(byte[] buffer, int size)
        {
            var ascii = true;
            uint i = 0;

            while (i < size)
            {
                byte octet = buffer[i++];
                var sequence = 0;

                if (octet <= 0x7F)
                    sequence = 0;
                else if (octet >= 0xC2 && octet <= 0xDF)
                    sequence = 1;
                else if (octet >= 0xE0 && octet <= 0xEF)
                    sequence = 2;
                else if (octet >= 0xF0 && octet <= 0xF4)
                    sequence = 3;
                else
                    return null;

                while (sequence > 0 && i < size)
                {
                    ascii = false;
                    octet = buffer[i++];

                    if (octet < 0x80 || octet > 0xBF)
                        return null;

                    sequence--;
                }
            }

            return !ascii ? Encoding.UTF8 : Encoding.ASCII;
        }
    }
}
