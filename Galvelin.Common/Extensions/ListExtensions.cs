/*
 * Wraps an IList<TFrom> in an IList<TTo> view that casts each item through object on every read
 * and write, so nothing is copied and changes show on both sides. CastList unwraps a view whose
 * source already has the wanted type instead of stacking a second wrapper.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galvelin.Common.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// A live view of the list with its items cast to TTo: reads, adds, inserts and removals go
        /// straight to the source list. Null gives null; casting a view back gives its source.
        /// </summary>
        public static IList<TTo> CastList<TFrom, TTo>(this IList<TFrom> source)
        {
            if (source == null)
                return null;

            // This matches only when the list is itself a view built over an IList<TTo>. For
            // example, casting a CastList<Cat, Animal> result back to Cat returns the original
            // List<Cat>.
            var view = source as CastListView<TTo, TFrom>;
            return view != null ? view.Source : new CastListView<TFrom, TTo>(source);
        }

        private class CastListView<TFrom, TTo> : IList<TTo>
        {
            public CastListView(IList<TFrom> source)
            {
                Source = source;
            }

            public IList<TFrom> Source { get; }

            public TTo this[int index]
            {
                // Casting through object lets the generic types convert by reference or by
                // unboxing. An item of the wrong type throws InvalidCastException when it is
                // accessed, not when the view is built.
                get { return (TTo)(object)Source[index]; }
                set { Source[index] = (TFrom)(object)value; }
            }

            public int Count => Source.Count;

            public bool IsReadOnly => Source.IsReadOnly;

            public void Add(TTo item) => Source.Add((TFrom)(object)item);

            public void Clear() => Source.Clear();

            public bool Contains(TTo item) => IndexOf(item) >= 0;

            public void CopyTo(TTo[] array, int arrayIndex)
            {
                foreach (var item in this)
                    array[arrayIndex++] = item;
            }

            public IEnumerator<TTo> GetEnumerator()
            {
                foreach (var item in Source)
                    yield return (TTo)(object)item;
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            public int IndexOf(TTo item)
            {
                // An item that is neither TFrom nor null cannot be in the source, so -1 is
                // returned without the cast, which would throw.
                return item is TFrom || item == null ? Source.IndexOf((TFrom)(object)item) : -1;
            }

            public void Insert(int index, TTo item) => Source.Insert(index, (TFrom)(object)item);

            public bool Remove(TTo item)
            {
                var index = IndexOf(item);
                if (index < 0)
                    return false;

                Source.RemoveAt(index);
                return true;
            }

            public void RemoveAt(int index) => Source.RemoveAt(index);
        }
    }
}
