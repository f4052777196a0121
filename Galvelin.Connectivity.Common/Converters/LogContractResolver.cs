/*
 * A Json.NET contract resolver for log serialization that drops every property marked LogIgnore,
 * so those values are left out of the JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galvelin.Connectivity.Common.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Galvelin.Connectivity.Common.Converters
{
    internal class LogContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            // The attribute type must match exactly, so a subclass of LogIgnoreAttribute would not
            // exclude a property; inherited attributes are searched too.
            Func<PropertyInfo, bool> excludeFromLog = prop => prop.GetCustomAttributes(true).Any(attr => attr.GetType() == typeof(LogIgnoreAttribute));
            // Contracts come from public properties only, and fields and memberSerialization are
            // ignored; each kept property is marked readable and writable whatever its accessors
            // are.
            return type
                .GetProperties()
                .Where(p => !excludeFromLog(p))
                .Select(p => new JsonProperty
                {
                    PropertyName = p.Name,
                    PropertyType = p.PropertyType,
                    Readable = true,
                    Writable = true,
                    ValueProvider = base.CreateMemberValueProvider(p)
                })
                .ToList();
        }
    }
}
