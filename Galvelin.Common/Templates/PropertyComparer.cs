using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Galvelin.Common.Templates
{

    /// <summary>
    /// Property Comparer
    /// </summary>
    /// <typeparam name="TSourceType">The type of the source type.</typeparam>
    internal class PropertyComparer<TSourceType> : IComparer<TSourceType>
    {

        /// <summary>
        /// The property descriptor.
        /// </summary>
        private readonly PropertyDescriptor _propertyDescriptor;

        /// <summary>
        /// The direction.
        /// </summary>
        private readonly ListSortDirection _direction;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyComparer{TSourceType}"/> class.
        /// </summary>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <param name="direction">The direction.</param>
        public PropertyComparer(PropertyDescriptor propertyDescriptor, ListSortDirection direction)
        {
            _propertyDescriptor = propertyDescriptor;
            _direction = direction;
        }

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">The first object to compare</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns></returns>
        public int Compare(TSourceType x, TSourceType y)
        {
            try
            {
                var xValue = _propertyDescriptor.GetValue(x) as IComparable;
                var yValue = _propertyDescriptor.GetValue(y) as IComparable;

                // Null values sort after non-null ones in ascending order; for example, (null, 5)
                // gives 1, so null comes last.
                var result = xValue == null && yValue == null ? 0 :
                             xValue == null ? 1 :
                             yValue == null ? -1 :
                             xValue.CompareTo(yValue);

                // Descending order negates the result, so nulls then move to the front.
                return _direction == ListSortDirection.Ascending ? result : -result;
            }
            catch
            {
                // Any failure, such as values of different types that throw in CompareTo, makes
                // the pair count as equal.
                return 0;
            }
        }
    }

}
