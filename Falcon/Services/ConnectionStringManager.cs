using System;
using System.IO;
using System.Configuration;
using Falcon.Exceptions;
using Galvelin.Common;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Repositories.Db;

namespace Falcon.Services
{
    /// <summary>
    /// To manager connection strings.
    /// </summary>
    internal static class ConnectionStringManager
    {
        #region public methods

        /// <summary>
        /// Gets the database string.
        /// </summary>
        /// <param name="codeType">Type of the code.</param>
        /// <exception cref="System.ArgumentNullException">path;cannot be null.</exception>
        /// <returns>System.String.</returns>
        public static DbConnectionDetails GetConnectionDetailsByCodeType(CodeTypeEnum codeType)
        {
            // Uses the default data file folder from CommonConstants.
            return GetConnectionDetailsByCodeType(CommonConstants.PATH_TO_DATA_FILES, codeType);
        }

        /// <summary>
        /// Gets the database connection details by code type.
        /// </summary>
        /// <param name="databasesPath">The databases path.</param>
        /// <param name="codeType">Type of the code.</param>
        /// <returns>The DbConnectionDetails type object for sql ce provider.</returns>
        public static DbConnectionDetails GetConnectionDetailsByCodeType(string databasesPath, CodeTypeEnum codeType)
        {
            return new DbConnectionDetails
            {
                ConnectionString = GenerateConnectionStringByCodeType(databasesPath, codeType),
                DatabaseType = DatabaseType.SqlCeContext
            };
        }

        /// <summary>
        /// Gets SQL server connection details.
        /// </summary>
        /// <param name="connectionString">Connection string for SQL server.</param>
        /// <returns>The DbConnectionDetails type object for sql server provider.</returns>
        public static DbConnectionDetails GetSqlServerConnectionDetails(string connectionString)
        {
            return new DbConnectionDetails
            {
                ConnectionString = connectionString,
                DatabaseType = DatabaseType.SqlServer
            };
        }

        /// <summary>
        /// If the name is not in config the connection string is null rather than an exception
        /// being thrown.
        /// </summary>
        public static DbConnectionDetails GetSqlServerConnectionDetailsByName(string connectionStringName)
        {
            return new DbConnectionDetails
            {
                ConnectionString = ConfigurationManager.ConnectionStrings[connectionStringName]?.ConnectionString,
                DatabaseType = DatabaseType.SqlServer
            };
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Generates the connection string by code type.
        /// </summary>
        /// <param name="databasePath">The database path.</param>
        /// <param name="codeType">Type of the code.</param>
        /// <exception cref="UnsupportedCodeTypeException">codeType calue is not mapped to entities.</exception>
        /// <returns>System.String.</returns>
        private static string GenerateConnectionStringByCodeType(string databasePath, CodeTypeEnum codeType)
        {
            // Only code types present in the mapper have a database file; others throw
            // UnsupportedCodeTypeException.
            CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER.TryGetValue(codeType, out var codeTypeString);
            if (codeTypeString == null)
            {
                throw new UnsupportedCodeTypeException(String.Format(ErrorMessages.UNSUPPORTED_CODETYPE, codeType));
            }
            // The file is named after the mapped collection name plus .dat in the given folder; a
            // null path throws. Size cap 4091 MB.
            return $@"Data Source={Path.Combine(databasePath.ThrowIfNull(), codeTypeString)}.dat;Max Database Size=4091";
        }
        #endregion private methods
    }
}
