#region

using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Exceptions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings.Exceptions;
using log4net.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Galvelin.Connectivity.Settings.Converters.JSON
{
    /// <summary>
    ///     A settings converter that validates JSON strings and converts them into login settings instances.
    /// </summary>
    public static class LoginsSettingsConverter
    {
        /// <inheritdoc />
        public static string ToJson(IPostOfficeLoginsSettings settings, int version)
        {
            // Null settings give null, not the JSON text "null".
            if (settings == null)
            {
                return null;
            }

            var jsonObject = JObject.FromObject(settings);

            foreach (var login in jsonObject["Logins"])
            {
                ($"Encrypting password for '{login["Name"] ?? "<null>"}'")
                    .ToLog(Level.Debug);
                // A missing or null password stays null instead of being encrypted.
                login["Password"] = login["Password"]?.Value<string>()
                    ?.Encrypt();
                ($"Encrypting password for '{login["PersonalProfile"]["Login"] ?? "<null>"}'")
                    .ToLog(Level.Debug);
                login["PersonalProfile"]["Password"] = login["PersonalProfile"]["Password"]?.Value<string>()
                    ?.Encrypt();
                @"Rename ResourceUrl to PostOfficeUrl to support old versions of settings."
                    .ToLog(Level.Info);
                // The value is copied under the new name before its old property is removed.
                // Removing it first would lose the URL. Both versions then start from
                // PostOfficeUrl.
                login["PostOfficeUrl"] = login["ResourceUrl"];
                login["ResourceUrl"].Parent.Remove();

                if (version == 1)
                {
                    // Version 1 files store the old environment numbering from
                    // V1.PostOfficeTypeMapping, so Training is written as 4. A type with no
                    // mapping is written as its own integer.
                    login["PostOfficeType"] = V1.GetRelatedFirstVersionOfPostOfficeType(
                        (PostOfficeEnvironmentTypeEnum) login["PostOfficeType"].ToObject<int>());

                    // Apply new properties instead of old ones
                    login["WebServiceUrl"] = login["PostOfficeUrl"];
                    // These copies read from PersonalProfile, so they must run before
                    // PersonalProfile is removed below.
                    login["PersonalProfileLogin"] = login["PersonalProfile"]["Login"];
                    login["PersonalProfilePassword"] = login["PersonalProfile"]["Password"];

                    // Remove new properties
                    login["PostOfficeUrl"]
                        .Parent.Remove();
                    login["PersonalProfile"]
                        .Parent.Remove();
                }

                // This applies only to version 2 and later, because version 1 has already removed
                // PostOfficeUrl above. Types with a predefined URL store no URL, and loading skips
                // the URL lookup for them.
                if (version >= 2 && ((PostOfficeEnvironmentTypeEnum) login["PostOfficeType"].ToObject<int>())
                    .HasPredefinedUrl())
                {
                    login["PostOfficeUrl"]
                        .Parent.Remove();
                }
            }

            return jsonObject.ToString(Formatting.Indented);
        }

        /// <inheritdoc />
        public static IPostOfficeLoginsSettings FromJson(string json, int version)
        {
            // Blank or whitespace-only input yields an empty settings object, never null.
            if (string.IsNullOrWhiteSpace(json))
            {
                @"JSON string for Logins settings is empty. Default values will be initialized."
                    .ToLog(Level.Warn);
                return new PostOfficeLoginsSettings();
            }

            var result = new PostOfficeLoginsSettings();

            try
            {
                var outerObject = JToken.Parse(json);
                foreach (var jsonObject in outerObject["Logins"])
                {
                    // Each entry is turned back into text and parsed on its own. An entry that
                    // yields null is left out, and the rest still load.
                    var login = ParseLoginFromJson(jsonObject.ToString(), version);
                    if (login != null)
                    {
                        result.Add(login);
                    }
                    else
                    {
                        $@"Cannot deserialize '{jsonObject}' to Login instance"
                            .ToLog(Level.Warn);
                    }
                }
            }
            catch (JsonException exception)
            {
                $@"JSON string could not be parsed. Exception: {exception}"
                    .ToLog(Level.Error);
                throw;
            }

            return result;
        }

        /// <summary>
        ///     Helpers for the structure of the first version
        ///     of the settings files.
        /// </summary>
        private static class V1
        {
            #region Constants

            /// <summary>
            /// Keys are the version 1 numbers. Reading looks up by key, while writing takes the
            /// first pair whose value matches. Each value should appear only once to keep the round
            /// trip stable.
            /// </summary>
            public static readonly Dictionary<int, PostOfficeEnvironmentTypeEnum> PostOfficeTypeMapping =
                new Dictionary<int, PostOfficeEnvironmentTypeEnum>
                {
                    {1, PostOfficeEnvironmentTypeEnum.Local},
                    {2, PostOfficeEnvironmentTypeEnum.Development},
                    {3, PostOfficeEnvironmentTypeEnum.Test},
                    {4, PostOfficeEnvironmentTypeEnum.Training},
                    {5, PostOfficeEnvironmentTypeEnum.HomologationDc},
                    {6, PostOfficeEnvironmentTypeEnum.Production},
                    {7, PostOfficeEnvironmentTypeEnum.Staging}
                };

            #endregion

            #region Methods

            /// <summary>
            ///     Gets an instance of a structured type that represents the first version of a login
            ///     to deserialize an outdated settings file into an instance of a <see cref="PostOfficeLogin"/>.
            /// </summary>
            /// <returns> Returns an instance of a structured type. </returns>
            public static dynamic GetStructure()
            {
                // This is the template for DeserializeAnonymousType. Its property names match the
                // version 1 keys, and the nullable int lets a missing PostOfficeType be told apart
                // from 0.
                return new
                {
                    PostOfficeType = default(int?),
                    PostOfficeUrl = default(string),
                    PersonalProfileLogin = default(string),
                    PersonalProfilePassword = default(string)
                };
            }

            /// <summary>
            ///     Gets the mapped <see cref="PostOfficeEnvironmentTypeEnum"/> value of the representation of <see cref="PostOfficeEnvironmentTypeEnum"/>
            ///     retrieved from the first version of a settings file.
            /// </summary>
            /// <param name="firstVersionPostOfficeType"> The value of the <see cref="PostOfficeEnvironmentTypeEnum"/> in the first
            /// version of a settings file to be mapped to the current version of the <see cref="PostOfficeEnvironmentTypeEnum"/>.</param>
            /// <returns> Returns the mapped <see cref="PostOfficeEnvironmentTypeEnum"/> value.</returns>
            /// <exception cref="StorageException"> The given <paramref name="firstVersionPostOfficeType"/> value was not given upon deserializing
            /// the settings file of the first version.</exception>
            public static PostOfficeEnvironmentTypeEnum GetRelatedCurrentVersionOfPostOfficeType(int? firstVersionPostOfficeType)
            {
                // A version 1 login without PostOfficeType throws StorageException. It is not a
                // JsonException, so FromJson passes it on without logging it.
                if (!firstVersionPostOfficeType.HasValue)
                {
                    throw new StorageException("Could not find PostOfficeType parameter in settings");
                }

                if (PostOfficeTypeMapping.ContainsKey(firstVersionPostOfficeType.Value))
                {
                    return PostOfficeTypeMapping[firstVersionPostOfficeType.Value];
                }

                (@"Could not find PostOfficeType to map first version of settings with current version. " +
                 $@"The PostOffice type will be treated as '{firstVersionPostOfficeType.Value}'")
                    .ToLog(Level.Warn);

                // An unmapped number is kept as it is, e.g. 9 becomes
                // (PostOfficeEnvironmentTypeEnum)9.
                return (PostOfficeEnvironmentTypeEnum) firstVersionPostOfficeType.Value;
            }

            /// <summary>
            ///     Gets the first version of the <see cref="PostOfficeEnvironmentTypeEnum"/> value
            ///     mapped from the current value of the <see cref="PostOfficeEnvironmentTypeEnum"/>.
            /// </summary>
            /// <param name="currentPostOfficeType"> The value of the <see cref="PostOfficeEnvironmentTypeEnum"/> in the current
            /// version of the settings structure to be mapped to the first version of the <see cref="PostOfficeEnvironmentTypeEnum"/>.</param>
            /// <returns> Returns the mapped <see cref="PostOfficeEnvironmentTypeEnum"/> value.
            /// </returns>
            public static int GetRelatedFirstVersionOfPostOfficeType(PostOfficeEnvironmentTypeEnum currentPostOfficeType)
            {
                var matchingPairs =
                    PostOfficeTypeMapping.Where(po => po.Value == currentPostOfficeType)
                        .ToList();

                if (!matchingPairs.IsNullOrEmpty())
                {
                    return matchingPairs[0].Key;
                }

                @"Could not find PostOfficeType to map current version to the first version."
                    .ToLog(Level.Warn);
                return (int) currentPostOfficeType;
            }

            #endregion
        }

        #region Methods

        /// <summary>
        ///     Checks whether current json is properly set. This check must be done only to retrieve first
        ///     version of json setting from the one that uses to serialize Logins settings setting.
        /// </summary>
        /// <param name="json"> The JSON String to be tested.</param>
        /// <returns> Returns true if the given json is set properly, false otherwise. </returns>
        private static bool IsProperLoginInfo(string json)
        {
            if (json.IsNullOrEmpty())
            {
                return false;
            }

            // Newtonsoft.Json matches property names case-insensitively by default, so the
            // lower-case postOfficeType reads the PostOfficeType key.
            var value = JsonConvert.DeserializeAnonymousType(
                    json, new {postOfficeType = PostOfficeEnvironmentTypeEnum.Training})
                .postOfficeType;

            return value.IsKnownPostOfficeType();
        }

        /// <summary>
        ///     Parses a login based on a JSON String and the version of the login.
        /// </summary>
        /// <param name="loginJson"> The login as a JSON string.</param>
        /// <param name="version"> The login's structure version.</param>
        /// <returns> Returns an instance of <see cref="Login"/>.</returns>
        /// <exception cref="LoginException"> A login has no URL value.</exception>
        private static PostOfficeLogin ParseLoginFromJson(string loginJson, int version)
        {
            $@"Parse login data from JSON. Version of the login settings -> {version}".ToLog(Level.Debug);

            if (loginJson.IsNullOrEmpty())
            {
                return null;
            }

            // An entry whose type is not known is skipped with a warning rather than failing the
            // whole load.
            if (!IsProperLoginInfo(loginJson))
            {
                ("Login JSON information is not set properly. The info : " +
                 loginJson).ToLog(Level.Warn);
                return null;
            }

            // Parse the normal approch to serialize the Login if it is the last version.
            @"Serialize Login to last representation".ToLog(Level.Debug);
            var login = version == 1
                ? ReadPropertiesFromFirstVersionOfSettings(loginJson)
                : JsonConvert.DeserializeObject<PostOfficeLogin>(loginJson);

            // This runs on the raw JSON text, before the passwords are decrypted.
            UpdateResourceUrlValue(login, loginJson);

            DecryptProperties(login);
            return login;
        }

        /// <summary>
        ///     Sets readed properties from JSON to the new Login structure.
        /// </summary>
        /// <param name="json">  The login as a JSON string.</param>
        /// <returns>Returns instance of <see cref="PostOfficeLogin"/>. </returns>
        private static PostOfficeLogin ReadPropertiesFromFirstVersionOfSettings(string json)
        {
            // Old format of json files of the Login structure.
            @"Apply special parsing for version settings -> 1".ToLog(Level.Debug);
            var login = JsonConvert.DeserializeObject<PostOfficeLogin>(json);
            // This reads the same JSON a second time for the version 1 fields that PostOfficeLogin
            // has no properties for. Name, password and licenses come from the first pass.
            var version1Setting = JsonConvert.DeserializeAnonymousType(json, V1.GetStructure());
            var result = new PostOfficeLogin(
                    V1.GetRelatedCurrentVersionOfPostOfficeType(version1Setting.PostOfficeType),
                    login.Name,
                    login.Password)
                {
                    PersonalProfile = new PersonalProfileSettings
                    {
                        Login = version1Setting.PersonalProfileLogin, Password = version1Setting.PersonalProfilePassword
                    }
                }
                .SetLicenses(login.Licenses);

            return result;
        }

        /// <summary>
        ///     Tries to set <see cref="Login.ResourceUrl" /> value in case, if it has been loaded from older version of the settings.
        /// </summary>
        /// <param name="login"> Current instance.</param>
        /// <param name="json">  The login as a JSON string.</param>
        private static void UpdateResourceUrlValue(PostOfficeLogin login, string json)
        {
            if (login.PostOfficeType.HasPredefinedUrl())
            {
                return;
            }

            var url = JsonConvert.DeserializeAnonymousType(
                json, new {WebServiceUrl = "", PostOfficeUrl = "", ResourceUrl = ""});

            // The first non-null value wins: WebServiceUrl (version 1), then PostOfficeUrl
            // (version 2 and later), then ResourceUrl.
            login.ResourceUrl = url.WebServiceUrl ?? url.PostOfficeUrl ?? url.ResourceUrl;

            // Only logins without a predefined URL reach this check. An empty URL throws
            // LoginException, which FromJson does not catch, so one such login stops the whole
            // load.
            if (login.ResourceUrl.IsNullOrEmpty())
            {
                throw new LoginException($@"Login '{login.Name}' has no URL value in the settings file.");
            }
        }

        /// <summary>
        ///     Decrypts the encrypted login password value.
        /// </summary>
        /// <param name="login"> The login whose password value to be decrypted.</param>
        private static void DecryptProperties(PostOfficeLogin login)
        {
            ("Decrypting password for '" + (login.Name ?? "<null>") + "'").ToLog(Level.Debug);
            login.Password = login.Password.Decrypt();

            ("Decrypting password for '" + (login.PersonalProfile.Login ?? "<null>") + "'").ToLog(Level.Debug);
            login.PersonalProfile.Password = login.PersonalProfile.Password.Decrypt();
        }

        #endregion
    }
}
