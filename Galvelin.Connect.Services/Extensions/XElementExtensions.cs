/*
 * Extension methods that write a value into XML only when it carries something. AddOptionalElement
 * adds it as a child of the element, and AddOptionalAfterSelf adds it as the next sibling. Each
 * method has overloads for strings, nullable decimals and enum values held in Sourceable wrappers.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Services.Extensions
{
    public static class XElementExtensions
    {
        public static void AddOptionalElement(this XElement parentElement, string elementName, Sourceable<string, string> elementValue)
        {
            if (elementValue.IsNotNullOrWhiteSpace())
                parentElement.Add(new XElement(elementName, elementValue.Value));
        }

        public static void AddOptionalElement(this XElement parentElement, string elementName, Sourceable<string, decimal?> elementValue)
        {
            // An empty decimal is skipped, and a present one is written through ToFormattedString.
            if (elementValue.Value.HasValue)
                parentElement.Add(new XElement(elementName, elementValue.Value.ToFormattedString()));
        }

        /// <summary>
        /// Only enum types add anything, and any other struct is ignored. The value is written as
        /// its Int32 number, and the enum's smallest defined value counts as unset: with None = 0,
        /// A = 1, B = 2, None adds nothing and B adds an element holding 2.
        /// </summary>
        public static void AddOptionalElement<T>(this XElement parentElement, string elementName, Sourceable<string, T> elementValue) where T: struct
        {
            if(typeof(T).IsEnum)
            {
                var minValue = Enum.GetValues(typeof(T)).Cast<Int32>().Min();
                var elementValueInt = (Int32)Convert.ChangeType(elementValue.Value, typeof(Int32));
                if (minValue == elementValueInt)
                {
                    return;
                }
                
                parentElement.Add(new XElement(elementName, elementValueInt));
            }
        }

        public static void AddOptionalAfterSelf(this XElement parentElement, string elementName, Sourceable<string, string> elementValue)
        {
            if (elementValue.IsNotNullOrWhiteSpace())
                parentElement.AddAfterSelf(new XElement(elementName, elementValue.Value));
        }

        public static void AddOptionalAfterSelf(this XElement parentElement, string elementName, Sourceable<string, decimal?> elementValue)
        {
            if (elementValue.Value.HasValue)
                parentElement.AddAfterSelf(new XElement(elementName, elementValue.Value.ToFormattedString()));
        }

        /// <summary>
        /// Follows the same rules as the generic AddOptionalElement, but the new element goes after
        /// parentElement, which must itself have a parent.
        /// </summary>
        public static void AddOptionalAfterSelf<T>(this XElement parentElement, string elementName, Sourceable<string, T> elementValue) where T: struct
        {
            if(typeof(T).IsEnum)
            {
                var minValue = Enum.GetValues(typeof(T)).Cast<Int32>().Min();
                var elementValueInt = (Int32)Convert.ChangeType(elementValue.Value, typeof(Int32));
                if (minValue == elementValueInt)
                {
                    return;
                }

                parentElement.AddAfterSelf(new XElement(elementName, elementValueInt));
            }
        }
    }
}
