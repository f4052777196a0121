/*
 * Resolves DbConnectionDetails for a database type, from either a connection string or a
 * connection string name.
 */
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.Contracts
{
    public interface IBaseConnectionStringManager
    {
        DbConnectionDetails GetConnectionDetails(string connectionString, DatabaseType databaseType);
        DbConnectionDetails GetConnectionDetailsByName(string connectionStringName, DatabaseType databaseType);
    }
}
