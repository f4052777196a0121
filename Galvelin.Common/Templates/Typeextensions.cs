/*
 * Conversion helpers for byte arrays, nullable dates and XML elements. Several of them produce
 * text meant for SQL, where a missing value becomes the bare literal NULL.
 */
using System;
using System.Text;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.IO;
using Galvelin.Common.Services;
using System.Xml.Linq;

namespace Galvelin.Common.Templates
{
    public static class BinaryExtensions
    {

        /// <summary>
        /// Convert a byte array into a Hexadecimal string
        /// </summary>
        /// <param name="source">The byte array to convert</param>
        /// <returns>Converted string</returns>
        public static string ToHexString(this byte[] source)
        {
            if (source == null)
                return "NULL";

            // Output is 0x followed by two uppercase digits per byte; for example {0x1F, 0xA0}
            // gives 0x1FA0.
            var hex = new StringBuilder("0x", source.Length * 2);

            foreach (var b in source)
            {
                hex.Append("0123456789ABCDEF"[b >> 4]);
                hex.Append("0123456789ABCDEF"[b & 0xF]);
            }

            return hex.ToString();
        }

        public static byte[] Unzip(this byte[] source)
        {
            if (source.IsNullOrEmpty())
                return null;

            var data = new List<byte>();

            using (var ms = new MemoryStream(source))
            {
                using (var inputStream = new ZipInputStream(ms))
                {
                    ZipEntry entry;

                    // The contents of all entries are joined in archive order into one array.
                    // Entries whose Size is not positive contribute nothing.
                    while ((entry = inputStream.GetNextEntry()) != null)
                        if (entry.Size > 0)
                        {
                            var temp = new byte[entry.Size];
                            var offset = 0;
                            int read;
                            // Read can return fewer bytes than requested, so it loops until the
                            // buffer is full or the stream ends.
                            while (offset < temp.Length && (read = inputStream.Read(temp, offset, temp.Length - offset)) > 0)
                                offset += read;
                            data.AddRange(temp);
                        }
                }
            }

            return data.ToArray();
        }
    }

    public static class TypeExtensions
    {
        public static string ToDatabaseCompatibleString(this DateTime? dateTime)
        {
            return dateTime != null ? String.Format("'{0}'", ((DateTime) dateTime).ToISO8601Format()) : "NULL";
        }
    }

    public static class XElementExtensions
    {

        public static TValue GetElementValue<TValue>(this XElement element) where TValue : IConvertible
        {
            // The invariant culture makes text such as 3.5 convert to a double the same way under
            // any current culture. A null element gives default(TValue).
            return element == null ? default(TValue) : (TValue) Convert.ChangeType(element.Value, typeof(TValue), CultureInfo.InvariantCulture);
        }
    }
}
