/*
 * Builds DbConnectionDetails from a connection string given directly or looked up by name in the
 * application configuration, and pairs it with the caller's DatabaseType.
 */
using System.Configuration;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.Contracts;

namespace Galvelin.Common.Services
{
    public class BaseConnectionStringManager : IBaseConnectionStringManager
    {
        public DbConnectionDetails GetConnectionDetails(string connectionString, DatabaseType databaseType)
        {
            return new DbConnectionDetails
            {
                ConnectionString = connectionString,
                DatabaseType = databaseType
            };
        }

        public DbConnectionDetails GetConnectionDetailsByName(string connectionStringName, DatabaseType databaseType)
        {
            // An unknown name yields a null ConnectionString rather than an exception.
            return new DbConnectionDetails
            {
                ConnectionString = ConfigurationManager.ConnectionStrings[connectionStringName]?.ConnectionString,
                DatabaseType = databaseType
            };
        }
    }
}
