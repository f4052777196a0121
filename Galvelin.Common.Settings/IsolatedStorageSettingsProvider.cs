/*
 * Keeps every setting in one binary-serialized Dictionary<string, object> file in isolated storage
 * scoped to the machine, assembly and domain, shared by all users of the machine. Each property
 * read deserializes the whole file and picks one entry. Each property write reads the file, sets
 * one entry and serializes the dictionary back. Deserialization passes through a binder that
 * admits only primitives and a fixed list of types. Errors are swallowed without logging.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Galvelin.Common.Settings
{
    public class IsolatedStorageSettingsProvider : SettingsProvider
    {
        private const string SETTING_FILE_NAME = "settings.cfg";

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection collection)
        {
            // The provider's own assembly name is used, and the name argument is ignored.
            ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
            base.Initialize(ApplicationName, collection);
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propertyValues)
        {
            try
            {
                // Every value passed in is written, changed or not, with one full file round trip
                // per property. A failure stops the loop: earlier values stay written and later
                // ones are not saved.
                foreach (SettingsPropertyValue propertyValue in propertyValues)
                {
                    SetSettingValue(propertyValue.Name, propertyValue.SerializedValue);
                }
            }
            catch (Exception)
            {
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
            SettingsPropertyCollection properties)
        {
            // The result is built outside the try, so a failure returns the properties added
            // before it. Properties after the failing one are absent from the result, not
            // defaulted.
            var result = new SettingsPropertyValueCollection();

            try
            { 
                foreach (SettingsProperty setting in properties)
                {
                    result.Add(new SettingsPropertyValue(setting)
                    {
                        IsDirty = false,
                        SerializedValue = GetSettingValue(setting)
                    });
                }

                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        private IsolatedStorageFile GetStore()
        {
            // Machine scope with domain and assembly identity gives one store for this assembly
            // and domain, common to all users of the machine.
            return IsolatedStorageFile.GetStore(IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly |
                                                IsolatedStorageScope.Machine, null, null);
        }

        private object GetSettingValue(SettingsProperty setting)
        {
            var formatter = new BinaryFormatter {Binder = new SettingsSerializationBinder()};
            var settings = new Dictionary<string, object>();
            using (var stream = GetStore().OpenFile(SETTING_FILE_NAME, FileMode.OpenOrCreate, FileAccess.Read))
            {
                // An empty, just-created file means no settings yet. Deserializing an empty stream
                // would throw.
                if (stream.Length > 0)
                {
                    settings = (Dictionary<string, object>) formatter.Deserialize(stream);
                }
            }

            // A name not in the file gives a null serialized value.
            if (!settings.ContainsKey(setting.Name))
            {
                return null;
            }

            return settings[setting.Name];
        }

        private void SetSettingValue(string name, object value)
        {
            var formatter = new BinaryFormatter {Binder = new SettingsSerializationBinder()};
            var settings = new Dictionary<string, object>();
            var store = GetStore();
            using (var stream = store.OpenFile(SETTING_FILE_NAME, FileMode.OpenOrCreate, FileAccess.Read))
            {
                if (stream.Length > 0)
                {
                    settings = (Dictionary<string, object>) formatter.Deserialize(stream);
                }
            }

            // Adds or overwrites just this name. Every other stored entry is written back as it
            // was read.
            settings[name] = value;

            using (var stream = store.OpenFile(SETTING_FILE_NAME, FileMode.OpenOrCreate, FileAccess.Write))
            {
                formatter.Serialize(stream, settings);
            }
        }

        /// <summary>
        /// BinaryFormatter consults this binder only when reading. Any type it rejects aborts the
        /// whole read.
        /// </summary>
        private sealed class SettingsSerializationBinder : SerializationBinder
        {
            /// <summary>
            /// The runtime type of EqualityComparer&lt;string&gt;.Default is listed because a
            /// serialized Dictionary includes its comparer. A value of any other non-primitive type
            /// still saves without error, but every later read of the file then throws.
            /// </summary>
            private static readonly HashSet<Type> AllowedTypes = new HashSet<Type>
            {
                typeof(Dictionary<string, object>),
                typeof(KeyValuePair<string, object>),
                typeof(KeyValuePair<string, object>[]),
                EqualityComparer<string>.Default.GetType(),
                typeof(string),
                typeof(byte[]),
                typeof(decimal),
                typeof(DateTime),
                typeof(TimeSpan),
                typeof(Guid)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType($"{typeName}, {assemblyName}");

                // A name that does not resolve gives a null type and is rejected. Primitives such
                // as int and bool pass through IsPrimitive.
                if (type == null || !(type.IsPrimitive || AllowedTypes.Contains(type)))
                {
                    throw new SerializationException($"Type {typeName} is not allowed in stored settings.");
                }

                return type;
            }
        }
    }
}
