/*
 * Holds the credential separator token and looks up stored post office logins from the shared
 * connectivity settings repository, always handing back a list.
 */
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Settings;
using System;
using System.Collections.Generic;

namespace Galvelin.Submission.UI.PostOfficeLogins {
    public class GMSettings {

        public const string CREDENTIAL_SEPARATOR = "|||||";

        /// <summary>
        /// strVal must not be null; the check is an ordinal substring search for the five-pipe
        /// token.
        /// </summary>
        public static bool ContainsSeparator(string strVal) {
            if (strVal.Contains(CREDENTIAL_SEPARATOR))
                return true;
            return false;
        }

        public IList<PostOfficeLogin> GetAllCredentials(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType, string postOfficeLogin) {
            // A blank or whitespace login returns every login for the environment; otherwise at
            // most one match is returned, and no match gives an empty list rather than null.
            if (string.IsNullOrWhiteSpace(postOfficeLogin)) {
                return GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.GetLoginsBy(postOfficeEnvironmentType);
            }
            var login = GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Find(postOfficeEnvironmentType, postOfficeLogin);
            if (login == null) {
                return new List<PostOfficeLogin>();
            }
            return new List<PostOfficeLogin> { login };
        }
    }
}
