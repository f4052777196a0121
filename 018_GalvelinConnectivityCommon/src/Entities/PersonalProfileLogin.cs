using System;
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Attributes;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;

namespace Galvelin.Connectivity.Common.Entities
{
    public sealed class PersonalProfileLogin : Login
    {
        private const string PRODUCTION_URL =
            "https://ieprod.doh.gov.ae/DOHInt/G2B/PersonalProfile";

        private const string TEST_URL =
            "https://ietest.doh.gov.ae/DOHInt/G2B/PersonalProfile";

        public PersonalProfileLogin(PostOfficeEnvironmentTypeEnum env, PersonalProfileSettings settings) 
            : base(settings?.Login, settings?.Password)
        {
            "Creating PersonalProfile login with data -> {0}".ToLogWithSerialization(Level.Debug, settings);
            if (!_urls.ContainsKey(env))
                throw new ArgumentException($"PersonalProfile login does not have predefined resource URL for '{env.ToPostOfficeEnvironmentTypeAsString()}'");

            ResourceUrl = _urls[env];
        }

        private static readonly IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls = new Dictionary<PostOfficeEnvironmentTypeEnum, string>()
        {
            {PostOfficeEnvironmentTypeEnum.Doh, PRODUCTION_URL},
            {PostOfficeEnvironmentTypeEnum.DohSandbox, PRODUCTION_URL},
            {PostOfficeEnvironmentTypeEnum.DohstgBridge, TEST_URL},
            {PostOfficeEnvironmentTypeEnum.Uat, TEST_URL},
            {PostOfficeEnvironmentTypeEnum.DohtstBridge, TEST_URL},
            {PostOfficeEnvironmentTypeEnum.DohdevBridge, TEST_URL}
        };
    }

    public class PersonalProfileSettings
    {
        public string Login { get; set; }

        [LogIgnore]
        public string Password { get; set; }
    }
}
