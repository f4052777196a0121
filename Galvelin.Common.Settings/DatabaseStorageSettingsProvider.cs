/*
 * Stores settings in database tables. Application-scoped and unscoped values go to a common table;
 * user-scoped values go to a per-user table keyed by the current Windows user, and users are kept
 * in their own table. Init must run first to build the three repositories. GetPropertyValues loads
 * values and records each serialized value by name. SetPropertyValues then writes only the values
 * whose serialized object differs from that record, upserting by name (and by user id for user
 * settings). Failures are logged, not thrown, and a failed load returns every requested setting at
 * its default.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Galvelin.Common.Entities;
using Galvelin.Common.Services;
using Galvelin.Common.Settings.Repositories;
using Galvelin.Common.Templates;

namespace Galvelin.Common.Settings
{
    public class DatabaseStorageSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// All three repositories stay null until Init runs. A read or write before that fails
        /// inside the try blocks, so a read returns defaults and a write is only logged.
        /// </summary>
        private ISettingsRepository _userSettingsRepository;
        private ISettingsRepository _commonSettingsRepository;
        private IUserRepository _userRepository;
        /// <summary>
        /// Holds the serialized value of each setting as last returned by GetPropertyValues, keyed
        /// by name. SetPropertyValues compares against it to skip unchanged values.
        /// </summary>
        private readonly IDictionary<string, object> _propertyNamePerValue = new Dictionary<string, object>();

        /// <summary>
        /// Must be called before the provider is used. Each repository gets its own connection
        /// details and table name.
        /// </summary>
        public void Init(DbConnectionDetails userSettingsConnectionDetails, string userSettingsTable,
            DbConnectionDetails commonSettingsConnectionDetails, string commonSettingsTable,
            DbConnectionDetails userConnectionDetails, string usersTable)
        {
            _userSettingsRepository = new SettingsRepository(userSettingsConnectionDetails, userSettingsTable);
            _commonSettingsRepository = new SettingsRepository(commonSettingsConnectionDetails, commonSettingsTable);
            
            _userRepository = new UserRepository(userConnectionDetails, usersTable);
        }

        #region OVERRIDE MEMBERS

        public override string ApplicationName { get; set; }

        public override string Name => "DatabaseStorageSettingsProvider";

        public override void Initialize(string name, NameValueCollection collection)
        {
            // The provider's own assembly name becomes ApplicationName and the name passed to the
            // base class. The name argument is ignored.
            ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
            base.Initialize(ApplicationName, collection);
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propertyValues)
        {
            try
            {
                // The Where is lazy, so it runs inside the foreach below. The indexer throws
                // KeyNotFoundException for a name that GetPropertyValues did not load; the catch
                // logs it and the remaining values go unsaved. The != compares object references,
                // so a value counts as changed when its SerializedValue is a different instance
                // from the one recorded at load.
                var changedProperty = propertyValues
                    .Cast<SettingsPropertyValue>()
                    .Where(property => _propertyNamePerValue[property.Name] != property.SerializedValue);

                foreach (var property in changedProperty)
                {
                    // Only properties with the user-scope attribute are written under the current
                    // Windows user. Every other property is written to the common table.
                    if (property.Property.Attributes.ContainsKey(typeof(UserScopedSettingAttribute)))
                    {
                        SetSettingValue(_userSettingsRepository,property.Name, property.SerializedValue,
                            Environment.UserName);
                    }
                    else
                    {
                        SetSettingValue(_commonSettingsRepository, property.Name, property.SerializedValue);
                    }
                }
            }
            catch (Exception exception)
            {
                // Values written before the failure stay written, and the caller sees no error.
                LoggingService.WriteMessageToLog(exception.Message);
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
            SettingsPropertyCollection properties)
        {
            try
            {
                var applicationSettingsProperties = new SettingsPropertyCollection();
                var userSettingsProperties = new SettingsPropertyCollection();

                // Anything not marked application-scoped lands here. The user query below keeps
                // only properties with the user-scope attribute, so a property with neither
                // attribute is left out of the returned collection.
                foreach (SettingsProperty property in properties)
                {
                    if (property.Attributes.ContainsKey(typeof(ApplicationScopedSettingAttribute)))
                    {
                        applicationSettingsProperties.Add(property);
                    }
                    else
                    {
                        userSettingsProperties.Add(property);
                    }
                }

                // GroupJoin keeps every requested property even when no row matches; a missing row
                // yields the property's default value. Single() throws if a name appears twice in
                // the stored rows.
                var applicationSettings = applicationSettingsProperties.Count <= 0
                    ? Enumerable.Empty<SettingsPropertyValue>()
                    : applicationSettingsProperties
                        .Cast<SettingsProperty>()
                        .GroupJoin(
                            GetCommonSettings(),
                            property => property.Name,
                            pair => pair.Key,
                            (property, pairs) => new SettingsPropertyValue(property)
                            {
                                IsDirty = false,
                                SerializedValue = pairs.IsNullOrEmpty()
                                    ? property.DefaultValue
                                    : pairs.Single().Value
                            });

                // GetUserSettings yields nothing for a user not yet in the users table, so on
                // first run every user-scoped property gets its default.
                var userSettings = userSettingsProperties.Count > 0
                    ? userSettingsProperties
                        .Cast<SettingsProperty>()
                        .Where(property => property.Attributes.ContainsKey(typeof(UserScopedSettingAttribute)))
                        .GroupJoin(
                            GetUserSettings(Environment.UserName),
                            property => property.Name,
                            pair => pair.Key,
                            (property, pairs) => new SettingsPropertyValue(property)
                            {
                                IsDirty = false,
                                SerializedValue = pairs.IsNullOrEmpty() ? property.DefaultValue : pairs.Single().Value
                            })
                    : Enumerable.Empty<SettingsPropertyValue>();

                var propertyValues = applicationSettings.Union(userSettings);

                // The snapshot is cleared before the database reads actually run in ToList below.
                // If those reads fail, the snapshot stays empty and the next SetPropertyValues
                // throws on its first name and saves nothing.
                _propertyNamePerValue.Clear();

                var valueCollections = new SettingsPropertyValueCollection();

                foreach (var value in propertyValues.ToList())
                {
                    valueCollections.Add(value);
                    _propertyNamePerValue.Add(value.Name, value.SerializedValue);
                }

                return valueCollections;
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                // Any failure yields every requested setting at its default.
                var defaultValues = new SettingsPropertyValueCollection();
                foreach (SettingsProperty property in properties)
                {
                    defaultValues.Add(new SettingsPropertyValue(property) { IsDirty = false });
                }
                return defaultValues;
            }
        }

        #endregion

        private IEnumerable<KeyValuePair<string, object>> GetCommonSettings()
        {
            return _commonSettingsRepository.GetSetting();
        }

        /// <summary>
        /// The existence check makes an unknown user give an empty sequence rather than a failed
        /// lookup. A found user's id limits the rows to that user.
        /// </summary>
        private IEnumerable<KeyValuePair<string, object>> GetUserSettings(string userName)
        {
            if (!_userRepository.IsExistUser(userName))
            {
                return Enumerable.Empty<KeyValuePair<string, object>>();
            }

            var user = _userRepository.GetUserByName(Environment.UserName);

            return _userSettingsRepository.GetSetting(user.Id);
        }

        /// <summary>
        /// Upserts into the common table: an existing row with this name is updated, otherwise a
        /// row is added.
        /// </summary>
        private static void SetSettingValue(ISettingsRepository settingsRepository,  string name, object value)
        {
            if (settingsRepository.IsExist(name))
            {
                settingsRepository.UpdateSetting(name, value);
            }
            else
            {
                settingsRepository.AddSetting(name, value);
            }
        }

        /// <summary>
        /// Upserts one user's setting. The user row is created on first save, then the setting is
        /// updated or added under that user's id. Example: a new user's first save runs AddUser,
        /// IsExist returns false, and AddSetting inserts a row with a fresh Id.
        /// </summary>
        private void SetSettingValue(ISettingsRepository settingsRepository,  string name, object value, string userName)
        {
            var user = _userRepository.IsExistUser(userName)
                ? _userRepository.GetUserByName(Environment.UserName)
                : _userRepository.AddUser(userName);

            if (settingsRepository.IsExist(name, user.Id))
            {
                settingsRepository.UpdateSetting(name, value, user.Id);
            }
            else
            {
                settingsRepository.AddSetting(name, value, user.Id);
            }
        }

    }
}
