using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Galvelin.Common.Templates
{
    /// <summary>
    /// Provides a way to extract subsets of generic collections.
    /// </summary>
    public static class GenericCollectionExtensions
    {
        /// <summary>
        /// Determines whether a sequence is null or contains no elements.
        /// </summary>
        /// <typeparam name="TSource">The element type of the input sequence.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{T}"/> to check for emptiness.</param>
        /// <returns><c>true</c> if the source sequence is empty or null; else, <c>false</c>.</returns>
        public static bool IsNullOrEmpty<TSource>(this IEnumerable<TSource> source)
        {
            // Any stops at the first element. For a one-pass source, that first element is
            // consumed.
            return source == null || !source.Any();
        }

        public static ObservableCollection<TSource> ToObservableCollection<TSource>(
            this IEnumerable<TSource> enumerable)
        {
            var result = new ObservableCollection<TSource>();
            // A null source throws here. The whole sequence is enumerated once, in order.
            foreach (TSource source in enumerable)
            {
                result.Add(source);
            }
            return result;
        }

        /// <summary>
        /// Lazy. Each chunk is a new list, so chunks already yielded stay intact. For example, 5
        /// items with size 2 give chunks of 2, 2 and 1.
        /// </summary>
        public static IEnumerable<IEnumerable<TSource>> Chunk<TSource> (this IEnumerable<TSource> source, int chunksize)
        {
            var chunk = new List<TSource>(chunksize);
            foreach (TSource item in source)
            {
                chunk.Add(item);
                if (chunk.Count != chunksize)
                    continue;

                yield return chunk;
                chunk = new List<TSource>(chunksize);
            }

            // Yields the shorter final chunk. An empty source yields no chunks.
            if (chunk.Count > 0)
                yield return chunk;
        }
    }
}
