/*
 * An attribute that carries a text value for a field or property, read back through StringValue.
 */
using System;

namespace Galvelin.Connect
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class StringValueAttribute : Attribute
    {
        public string StringValue { get; private set; }

        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }
    }
}
