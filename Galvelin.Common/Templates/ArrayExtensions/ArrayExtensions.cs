/*
 * Calls an action once for every element of an array of any rank, passing one index array that is
 * updated in place between calls.
 */
using System;

namespace Galvelin.Common.Templates.ArrayExtensions
{
    public static class ArrayExtensions
    {
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // An empty array is skipped; otherwise the walker's first position would still be
            // visited.
            if (array.LongLength == 0)
                return;

            var walker = new ArrayTraverse(array);

            do
            {
                action(array, walker.Position);
            } while (walker.Step());
        }
    }
}
