/*
 * Holds post office logins and lets callers create, add, remove, find and update them. Lookups go
 * by environment type, and by login name within a type. Update takes a flag, which defaults to
 * true, that decides whether a login with no match is added.
 */
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Settings
{
    public interface IPostOfficeLoginsSettings
    {
        PostOfficeLogin CreateNewLogin(PostOfficeEnvironmentTypeEnum postOfficeType, string name, string pwd);
        void AddLogins(IEnumerable<PostOfficeLogin> logins);
        void Add(PostOfficeLogin login);
        void Remove(PostOfficeLogin login);
        PostOfficeLogin Find(PostOfficeEnvironmentTypeEnum postOfficeType, string loginName);
        void Update(PostOfficeLogin login, bool addIfNotExists = true);
        IList<PostOfficeLogin> GetLoginsBy(PostOfficeEnvironmentTypeEnum postOfficeType);
        IList<PostOfficeLogin> Logins { get; }
    }
}
