/*
 * Holds a connection string together with the database type it targets.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Entities
{
    public class DbConnectionDetails
    {
        public string ConnectionString { get; set; }
        public DatabaseType DatabaseType { get; set; }
    }
}
