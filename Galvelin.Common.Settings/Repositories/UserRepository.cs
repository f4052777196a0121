/*
 * Reads and writes user rows in a caller-named table through an IDbInfrastructure built from
 * connection details. Each method formats a SQL text, passing user-supplied values through
 * EscapeSqlLiteral, and hands it to the infrastructure, with a reader callback for queries. Errors
 * go to LoggingService; lookups rethrow them, while AddUser returns null instead.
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
    public class UserRepository : IUserRepository
    {
        private readonly IDbInfrastructure _dbInfrastructure;
        /// <summary>
        /// Inserted as given into every command, so it must name the users table.
        /// </summary>
        private readonly string _tableName;

        public UserRepository(DbConnectionDetails dbConnectionDetails, string tableName)
        {
            if (dbConnectionDetails == null && string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException(@"One of the parameters is invalid.");
            }
            try
            {
                _tableName = tableName;
                // A failure building the infrastructure is logged and rethrown, so no repository
                // is returned without one.
                _dbInfrastructure = dbConnectionDetails.ToDbInfrastructure();
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }
        public bool IsExistUser(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentException(@"Invalid User name");
            }

            int result;
            try
            {
                // The callback reads the single row that COUNT returns and casts it to int.
                var commandText = string.Format("SELECT COUNT (Id) From {0} WHERE Name = '{1}'", _tableName, EscapeSqlLiteral(userName));
                result = _dbInfrastructure.GetResultData(commandText, reader =>
                {
                    reader.Read();
                    return (int)reader[0];
                }, null, -1);
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }

            // Any match, duplicates included, counts as existing.
            return result > 0;
        }
        public User AddUser(string userName, string password = null)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentException(@"Invalid User name");
            }

            try
            {
                // The id is generated here so the same value is inserted and returned.
                var id = Guid.NewGuid();
                const string commandTextFormat = "INSERT INTO {0} (Id, Name, Password) VALUES ('{1}', '{2}','{3}')";
                // A null or empty password is stored as an empty string, but the returned User
                // keeps the password exactly as passed.
                var commandText = string.Format(commandTextFormat, _tableName, id, EscapeSqlLiteral(userName),
                                                (string.IsNullOrEmpty(password) ? string.Empty : EscapeSqlLiteral(password)));
                _dbInfrastructure.CudOperation(commandText, null);
                
                return new User { Id = id, Name = userName, Password = password };
            }
            catch(Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                // A failed insert is logged and reported as null rather than rethrown, so callers
                // must check the result.
                return null;
            }
        }
        public User GetUserByName(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentException(@"Invalid User name");
            }
            try
            {
                var commandText = string.Format("SELECT Id, Name, Password From {0} WHERE Name = '{1}'", _tableName, EscapeSqlLiteral(userName));
                var result = _dbInfrastructure.GetResultData(commandText, reader =>
                    {
                        var users = new List<User>();
                        // A database NULL password becomes an empty string through
                        // DBNull.ToString.
                        while (reader.Read())
                        {
                            var user = new User()
                            {
                                Id = Guid.Parse(reader["Id"].ToString()),
                                Name = reader["Name"].ToString(),
                                Password = reader["Password"].ToString()
                            };
                            users.Add(user);
                        }
                        return users;
                    }, null, -1);

                // No match yields null; two rows with the same name make Single throw, which is
                // logged and rethrown.
                return result.IsNullOrEmpty() ? null : result.Single();
            }
            catch (Exception exception)
            {
                LoggingService.WriteMessageToLog(exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, e.g. it's
        /// becomes it''s; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
