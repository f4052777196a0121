/*
 * Steps a zero-based index through every position of a multidimensional array, advancing the first
 * dimension fastest, like an odometer.
 */
using System;

namespace Galvelin.Common.Templates.ArrayExtensions
{
    internal class ArrayTraverse
    {
        public readonly int[] Position;
        readonly int[] _maxLengths;

        public ArrayTraverse(Array array)
        {
            _maxLengths = new int[array.Rank];
            for (var i = 0; i < array.Rank; ++i)
            {
                _maxLengths[i] = array.GetLength(i) - 1;
            }

            Position = new int[array.Rank];
        }

        /// <summary>
        /// For a 2-by-3 array the positions run (0,0), (1,0), (0,1), (1,1), (0,2), (1,2). After
        /// that no dimension can grow, and Step returns false.
        /// </summary>
        public bool Step()
        {
            for (var i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < _maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
