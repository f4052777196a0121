/*
 * Turns an open data reader into a lazy sequence of projected rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galvelin.Common.Templates
{
    public static class DataReaderExtensions
    {
        public static IEnumerable<TSource> Select<TSource>(this IDataReader reader, Func<IDataReader, TSource> projection)
        {
            // Rows are read only while the sequence is enumerated, so the reader must stay open
            // and the sequence can be walked once.
            while (reader.Read())
            {
                yield return projection(reader);
            }
        }
    }
}
