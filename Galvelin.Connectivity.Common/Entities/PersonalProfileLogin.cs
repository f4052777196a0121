/*
 * Builds a PersonalProfile login whose resource URL is chosen by post-office environment. Its
 * credentials come from PersonalProfileSettings and are checked by the Login base constructor, so
 * null settings fail there with the empty-name error. A custom environment with a post-office URL
 * gets its address derived from that URL. Any other case is looked up in a static table, and a
 * missing entry throws.
 */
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

        /// <summary>
        /// A custom test environment has no predefined address: as its post-office URL does, it
        /// reaches the server its own login names (postOfficeUrl), at PersonalProfile beside it.
        /// </summary>
        public PersonalProfileLogin(PostOfficeEnvironmentTypeEnum env, PersonalProfileSettings settings, string postOfficeUrl = null) 
            : base(settings?.Login, settings?.Password)
        {
            "Creating PersonalProfile login with data -> {0}".ToLogWithSerialization(Level.Debug, settings);
            if (!env.HasPredefinedUrl() && postOfficeUrl != null)
            {
                ResourceUrl = new Uri(new Uri(postOfficeUrl), "PersonalProfile").AbsoluteUri;
                return;
            }

            // A custom environment without a postOfficeUrl also reaches this lookup.
            if (!_urls.ContainsKey(env))
                throw new ArgumentException($"PersonalProfile login does not have predefined resource URL for '{env.ToPostOfficeEnvironmentTypeAsString()}'");

            ResourceUrl = _urls[env];
        }

        /// <summary>
        /// Doh and DohSandbox map to the production address; the other four entries map to the test
        /// address.
        /// </summary>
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
