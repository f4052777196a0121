/*
 * Contract for key/value settings, optionally scoped to a user id: add, check existence, update,
 * and read all as a dictionary.
 */
using System;
using System.Collections.Generic;

namespace Galvelin.Common.Settings.Repositories
{
    public interface ISettingsRepository
    {
        void AddSetting(string key, object value, Guid? userId = null);
        bool IsExist(string key, Guid? userId = null);
        void UpdateSetting(string key, object value, Guid? userId = null);
        IDictionary<string, object> GetSetting(Guid? userId = null);
    }
}
