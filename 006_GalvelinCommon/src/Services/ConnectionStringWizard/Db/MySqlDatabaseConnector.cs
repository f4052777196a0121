using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public class MySqlDatabaseConnector : DatabaseConnector
    {
        public MySqlDatabaseConnector() : base(DatabaseType.MySqlServer)
        {
        }
    }
}
