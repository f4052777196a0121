/*
 * Fixes the base connector to SQL Server, keeping its default database listing and connection
 * test.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public class MsSqlDatabaseConnector : DatabaseConnector
    {
        public MsSqlDatabaseConnector() : base(DatabaseType.SqlServer)
        {
        }
    }
}
