using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galvelin.Common.Templates
{
    public static class ObjectMerger
    {
        /// <summary>
        ///     Compares 2 same type objects (properties of which belong to ValueType domain and are readable and writable).
        ///     If a property of target object has no assigned value than it will be replaced with donor's one, if donor's property
        ///     is not empty.
        ///     If donor's property has a non-empty value than it will overwrite values assiged to the target one, otherwise it will
        ///     remain the same.
        /// </summary>
        /// <typeparam name="TSource">Type of source object being compared.</typeparam>
        /// <param name="target">Object whose empty props need to be filled with values from donor.</param>
        /// <param name="donor">Object acting as a source of valuable properties' values.</param>
        public static void LeftMergeValues<TSource>(TSource target, TSource donor)
        {
            foreach (var prop in typeof(TSource).GetProperties().Where(prop => prop.CanRead && prop.CanWrite))
            {
                var donorPropValue = prop.GetValue(donor, null);

                // Value-type properties are compared with their default, so a donor's 0, false or
                // Guid.Empty never overwrites the target; reference types are compared with null
                // only.
                var defaultDonorPropValue = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;

                if ((donorPropValue == null) || donorPropValue.Equals(defaultDonorPropValue))
                    continue;

                // Collections other than strings are skipped, so list properties are never copied
                // across, even when the donor's list is non-empty.
                if ((donorPropValue is System.Collections.IEnumerable) && (prop.PropertyType != typeof (string)))
                    continue;

                // Every donor value that passes the checks replaces the target's value, even when
                // the target already had one.
                prop.SetValue(target, donorPropValue, null);
            }
        }

        /// <summary>
        ///     Compares 2 IEnumerable objects of the same type by means of their item uniquity identification. 
        ///     Source collection items' properties which are null or default in value are replaced with values from corrensponding donor collection items ones.
        /// </summary>
        /// <typeparam name="TSource">Type of source objects being compared.</typeparam>
        /// <param name="targetCollection">Collection whose items' empty props need to be filled with values from donor's one.</param>
        /// <param name="donorCollection">Collection acting as a source of valuable properties' values.</param>
        /// <param name="keyPropertyName">
        ///     Property name used to identify if items belong to target or property collection.
        ///     It should be a property of ValueType domain.
        /// </param>
        public static void LeftMergeCollections<TSource>(IEnumerable<TSource> targetCollection,
            IEnumerable<TSource> donorCollection, string keyPropertyName)
        {
            // The message says empty, but an empty sequence is accepted; only null throws here.
            if ((targetCollection == null) || (donorCollection == null))
                throw new Exception("One of the input collections is empty.");

            var sType = typeof (TSource);

            //standard non-indexed property find routine
            var keyProperty = sType.GetProperties().Single(prop => prop.CanRead && prop.CanWrite && prop.Name == keyPropertyName);

            //traverses all donor collection items
            foreach (var donorItem in donorCollection)
            {
                var donorItemValue = keyProperty.GetValue(donorItem, null);

                //looking for the corresponding item in target collection based on item uniquity identification which is implemented by keyProperty value matching.
                var targetItemWithMatchingKeyProperty = targetCollection.SingleOrDefault(x => keyProperty.GetValue(x, null).Equals(donorItemValue));

                // Donor items that have no matching target item are ignored; nothing is ever added
                // to the target collection.
                if (targetItemWithMatchingKeyProperty != null)
                    LeftMergeValues(targetItemWithMatchingKeyProperty, donorItem);
            }
        }
    }
}
