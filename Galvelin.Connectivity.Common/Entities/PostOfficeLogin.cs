/*
 * A post-office login that adds an environment type, a license list and PersonalProfile
 * credentials to the base login. Json.NET rebuilds it through the marked constructor and fills
 * Licenses through its private setter because of JsonProperty. Environment and PersonalProfile
 * assignments go through private setters that log the change, and the PersonalProfile setter
 * refuses null. Both SetLicenses overloads return the same instance, so calls can be chained.
 */
using System;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Common.Entities
{
    public sealed class PostOfficeLogin : Login
    {
        private const string ERROR_MESSAGE_PP_SETTINGS_NOT_PROVIDED =
            "PersonalProfile settings has not been provided.";

        private const string ERROR_MESSAGE_LICENSES_IS_NULL = 
            "Licenses cannot be Null";

        [JsonConstructor]
        public PostOfficeLogin(PostOfficeEnvironmentTypeEnum postOfficeType, string name, string password)
            : base(name, password)
        {
            $"Login {Name} created for PostOffice type {postOfficeType.ToPostOfficeEnvironmentTypeAsString()}".ToLog(Level.Debug);
            PostOfficeType = postOfficeType;

            // Starts with empty settings, so PersonalProfile is never null. To turn it into a
            // PersonalProfileLogin, Login and Password must still be filled in, or the base
            // constructor throws.
            PersonalProfile = new PersonalProfileSettings();
        }

        private PersonalProfileSettings _ppSettings;
        private PostOfficeEnvironmentTypeEnum _env;
        /// <summary>
        /// On the first call, which comes from the constructor, the logged old value is the enum's
        /// default.
        /// </summary>
        private void SetEnvType(PostOfficeEnvironmentTypeEnum environmentTypeEnum)
        {
            $"Update PO environment type for Login '{Name}' from {_env.ToPostOfficeEnvironmentTypeAsString()} to {environmentTypeEnum.ToPostOfficeEnvironmentTypeAsString()}".ToLog(Level.Debug);
            _env = environmentTypeEnum;
        }

        private void SetPersonalProfileSettings(PersonalProfileSettings pps)
        {
            "Set PersonalProfile settings to Login '{0}' -> {1}".ToLogWithSerialization(Level.Debug, Name, pps);
            _ppSettings = pps ?? throw new ArgumentNullException(ERROR_MESSAGE_PP_SETTINGS_NOT_PROVIDED);
        }

        public PostOfficeEnvironmentTypeEnum PostOfficeType
        {
            get => _env;
            set => SetEnvType(value);
        }

        /// <summary>
        /// Null until one of the SetLicenses overloads runs, because the constructor does not set
        /// it.
        /// </summary>
        [JsonProperty]
        public string[] Licenses { get; private set; }

        public PersonalProfileSettings PersonalProfile
        {
            get => _ppSettings;
            set => SetPersonalProfileSettings(value);
        }

        public PostOfficeLogin SetLicenses(string licenses)
        {
            $"Set licences to Login '{Name}' -> {licenses}".ToLog(Level.Debug);
            if (licenses == null) throw new ArgumentNullException(ERROR_MESSAGE_LICENSES_IS_NULL);
            // Splits on commas, semicolons and spaces and drops empty pieces, so 'A1, B2;;C3'
            // becomes A1, B2 and C3.
            Licenses = licenses.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(l => l.Trim())
                                .ToArray();

            return this;
        }

        public PostOfficeLogin SetLicenses(string[] licenses)
        {
            // Null becomes an empty array; a non-null array is stored as given, without splitting
            // or trimming.
            Licenses = licenses ?? new string[0];
            $"Set licences to Login '{Name}' -> {string.Join(",", Licenses)}".ToLog(Level.Debug);
            return this;
        }
    }
}
