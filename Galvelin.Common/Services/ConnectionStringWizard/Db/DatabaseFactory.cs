/*
 * Returns the connector for a database type and caches the last one created in a single field.
 * Repeated requests for the same type reuse that connector, and a different type replaces it with
 * a new instance. The model asks it for a connector on each connection test or database listing.
 */
using System;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public interface IDatabaseFactory
    {
        IDatabaseConnector GetDbConnector(DatabaseType databaseType);
    }

    public class DatabaseFactory : IDatabaseFactory
    {
        private IDatabaseConnector _connector;

        public IDatabaseConnector GetDbConnector(DatabaseType databaseType)
        {
            switch (databaseType)
            {
                case DatabaseType.SqlServer:
                    if (!(_connector is MsSqlDatabaseConnector))
                    {
                        _connector = new MsSqlDatabaseConnector();
                    }
                    break;
                case DatabaseType.OracleServer:
                    if (!(_connector is OracleDatabaseConnector))
                    {
                        _connector = new OracleDatabaseConnector();
                    }
                    break;
                case DatabaseType.MySqlServer:
                    if (!(_connector is MySqlDatabaseConnector))
                    {
                        _connector = new MySqlDatabaseConnector();
                    }
                    break;
                default:
                    // Throws for unrecognised values instead of returning the previously cached
                    // connector.
                    throw new ArgumentOutOfRangeException(nameof(databaseType), databaseType, null);
            }

            return _connector;
        }
    }
}
