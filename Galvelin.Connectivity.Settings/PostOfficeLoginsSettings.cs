/*
 * Keeps an in-memory list of post office logins keyed by post office type plus login name, and
 * offers create, add, remove, update and lookup over it. Every method here that adds goes through
 * Find first, so these methods never add a second entry with the same key. Null or blank arguments
 * are ignored rather than thrown.
 */
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect;

namespace Galvelin.Connectivity.Settings
{

    /// <inheritdoc cref="IPostOfficeLoginsSettings" />
    public class PostOfficeLoginsSettings : IPostOfficeLoginsSettings
    {

        public PostOfficeLoginsSettings()
        {
            Logins = new List<PostOfficeLogin>();
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.Logins" />
        public IList<PostOfficeLogin> Logins { get; }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.CreateNewLogin" />
        public PostOfficeLogin CreateNewLogin(PostOfficeEnvironmentTypeEnum postOfficeType,
                                               string name,
                                               string pwd
        )
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                "Name has to have a value when a new login creates.".ToLog(Level.Warn);
                // A blank name gives null rather than an exception.
                return null;
            }
            // search in the storage by post office type and Name of login
            var existingLogin = Find(postOfficeType, name);
            // An existing entry is returned as is, so the pwd argument is ignored in that case. A
            // new login is returned but not added to Logins, so the caller must still pass it to
            // Add.
            if (existingLogin != null)
            {
                return existingLogin;
            }
            // returns new instance only if it does not exists in the storage
            var newLogin = new PostOfficeLogin(postOfficeType, name, pwd);
            return newLogin;
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.AddLogins" />
        public void AddLogins(IEnumerable<PostOfficeLogin> logins)
        {
            // The input is copied to an array before adding, so passing Logins itself does not
            // change the list while it is being enumerated. Duplicates inside the input are
            // dropped by Add, and the first one is kept.
            foreach (var login in logins.ToArray())
            {
                Add(login);
            }
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.Add" />
        public void Add(PostOfficeLogin login)
        {
            if (login == null)
            {
                return;
            }
            var existingLogin = Find(login.PostOfficeType, login.Name);
            if (existingLogin != null)
            {
                return;
            }
            Logins.Add(login);
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.Remove" />
        public void Remove(PostOfficeLogin login)
        {
            if (login == null)
            {
                return;
            }
            var existingLogin = Find(login.PostOfficeType, login.Name);
            if (existingLogin == null)
            {
                return;
            }
            // The stored instance found by key is removed, so a different object with the same
            // type and name still removes the stored one.
            Logins.Remove(existingLogin);
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.Update" />
        public void Update(PostOfficeLogin login, bool addIfNotExists = true)
        {
            if (login == null)
            {
                return;
            }
            // search in the storage by post office type and Name of login
            var existingLogin = Find(login.PostOfficeType, login.Name);
            if (existingLogin == null)
            {
                // When addIfNotExists is false, an unknown login is silently ignored.
                if (addIfNotExists)
                {
                    Add(login);
                }
                return;
            }
            // in case when the login type has predefined Uri resource the method skips resource url updating
            if (!existingLogin.PostOfficeType.HasPredefinedUrl())
            {
                existingLogin.ResourceUrl = login.ResourceUrl;
            }

            // The password, licenses and personal profile credentials are copied onto the stored
            // object, while name and type stay unchanged because they form the key. Both logins'
            // PersonalProfile are dereferenced, so each must be set.
            existingLogin.Password = login.Password;
            existingLogin.SetLicenses(login.Licenses);
            existingLogin.PersonalProfile.Login = login.PersonalProfile.Login;
            existingLogin.PersonalProfile.Password = login.PersonalProfile.Password;
        }

        /// <inheritdoc cref="IPostOfficeLoginsSettings.Find" />
        public PostOfficeLogin Find(PostOfficeEnvironmentTypeEnum postOfficeType, string loginName)
        {
            $"Trying to find login with Name = '{loginName}' and PostOffice type = {postOfficeType}"
                .ToLog(Level.Debug);
            if (string.IsNullOrWhiteSpace(loginName))
            {
                return null;
            }
            // in case when SUPs put inself in to a property.
            loginName = loginName.Trim();
            // Only the search name is trimmed. Stored names are compared as they are, and the
            // comparison is case-sensitive, so a stored ' abc' never matches 'abc'.
            return Logins.FirstOrDefault(l => l.Name == loginName &&
                                              l.PostOfficeType == postOfficeType);
        }
        public IList<PostOfficeLogin> GetLoginsBy(PostOfficeEnvironmentTypeEnum postOfficeType)
        {
            // Returns a new list, so changes to it do not affect Logins.
            return Logins.Where(l => l.PostOfficeType == postOfficeType).ToList();
        }
    }
}
