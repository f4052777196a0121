/*
 * Reads and writes name/value rows in one settings table through IDbInfrastructure, optionally
 * narrowed to one user by the UserId column. Each query is built as SQL text, with names and
 * values placed in quoted literals after EscapeLiteral and the table name inserted as given.
 * Existence checks and writes are separate calls, so callers pick AddSetting or UpdateSetting
 * themselves. Every public method logs a failure and rethrows it with its stack intact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;

namespace Galvelin.Common.Settings.Repositories
{
    public class SettingsRepository : ISettingsRepository
    {
        private readonly IDbInfrastructure _dbInfrastructure;
        private readonly string _tableName;

        public SettingsRepository(DbConnectionDetails dbConnectionDetails, string tableName)
        {
            // Throws only when both arguments are missing. Either one alone passes this check.
            if (dbConnectionDetails == null && string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("One of the parameters is invalid.");
            }

            try
            {
                _tableName = tableName;
                _dbInfrastructure = dbConnectionDetails.ToDbInfrastructure();
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }

        public void AddSetting(string key, object value, Guid? userId = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid key.");
            }

            try
            {
                // With a user id, the row gets a fresh Guid Id and the UserId; without one, only
                // name and value are inserted. A null value escapes to null and becomes the
                // literal '', so it is stored as empty text.
                var query = userId == null
                    ? $"INSERT INTO {_tableName} (SettingName, SettingValue)VALUES ('{EscapeLiteral(key)}','{EscapeLiteral(value)}')"
                    : $"INSERT INTO {_tableName} (Id, SettingName, SettingValue, UserId)VALUES ('{Guid.NewGuid()}', '{EscapeLiteral(key)}', '{EscapeLiteral(value)}', '{userId.Value}')";

                _dbInfrastructure.CudOperation(query);
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }

        public bool IsExist(string key, Guid? userId = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid key.");
            }

            int value;

            try
            {
                // The first reader row holds the count. The unboxing cast requires that count to
                // arrive as a boxed Int32.
                var query = userId == null
                    ? $"SELECT COUNT (SettingName) From {_tableName} WHERE SettingName = '{EscapeLiteral(key)}'"
                    : $"SELECT COUNT (SettingName) From {_tableName} WHERE SettingName = '{EscapeLiteral(key)}' AND UserId = '{userId.Value}'";

                value = _dbInfrastructure.GetResultData(query, dataReader =>
                    {
                        dataReader.Read();
                        return (int) dataReader[0];
                    }
                );
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }

            return value > 0;
        }

        public void UpdateSetting(string key, object value, Guid? userId = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid key.");
            }

            try
            {
                // Every row with this name, and with this user when one is given, gets the new
                // value.
                var query = userId == null
                    ? $"UPDATE {_tableName} SET SettingValue ='{EscapeLiteral(value)}' WHERE SettingName = '{EscapeLiteral(key)}'"
                    : $"UPDATE {_tableName} SET SettingValue ='{EscapeLiteral(value)}' WHERE SettingName = '{EscapeLiteral(key)}' AND UserId = '{userId.Value}'";

                _dbInfrastructure.CudOperation(query);
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }

        public IDictionary<string,object> GetSetting(Guid? userId = null)
        {
            try
            {
                // Without a user id, every row of the table is returned, whatever its UserId.
                var query = userId == null
                    ? $"SELECT SettingName, SettingValue FROM {_tableName}"
                    : $"SELECT SettingName, SettingValue FROM {_tableName} WHERE UserId = '{userId.Value}'";

                // SettingValue is the raw reader value. ToDictionary throws when two rows share a
                // setting name, so the whole read then fails and is rethrown.
                return _dbInfrastructure.GetResultData(query,
                    reader => reader
                        .Select(dataReader =>
                            new
                            {
                                SettingValue = dataReader["SettingValue"],
                                SettingName = dataReader["SettingName"].ToString()
                            })
                        .ToDictionary(x => x.SettingName, x => x.SettingValue)
                );
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }

        private static string EscapeLiteral(object value)
        {
            // Doubles each single quote so the text stays one SQL literal: it's becomes it''s. A
            // null value returns null, which interpolates as empty text.
            return value?.ToString().Replace("'", "''");
        }
    }
}
