// Stand-in for System.Data.SqlServerCe.SqlCeEngine: creates, verifies and repairs the database file over SQLite.
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        RecoverAllPossibleRows
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Creates the empty database file; like SQL CE it refuses a file that already exists.
        /// </summary>
        public void CreateDatabase()
        {
            var path = SqlCeConnection.GetDataSource(LocalConnectionString);
            if (File.Exists(path))
            {
                throw new IOException(string.Format("The database file already exists: {0}", path));
            }
            using (var connection = new SqliteConnection(SqlCeConnection.ToSqliteConnectionString(LocalConnectionString, SqliteOpenMode.ReadWriteCreate)))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // Writes the file header, so the new file is a database even before it holds a table.
                command.CommandText = "PRAGMA user_version = 0; VACUUM;";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// True when SQLite's integrity check passes; a file that is no database, or cannot be read, fails.
        /// </summary>
        public bool Verify()
        {
            try
            {
                using (var connection = new SqliteConnection(SqlCeConnection.ToSqliteConnectionString(LocalConnectionString, SqliteOpenMode.ReadOnly)))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "PRAGMA integrity_check";
                    return "ok".Equals(command.ExecuteScalar() as string, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the database file from the rows SQLite can still read (VACUUM); a null connection string means
        /// this engine's. Throws when the file cannot be rebuilt.
        /// </summary>
        public void Repair(string connectionString, RepairOption options)
        {
            using (var connection = new SqliteConnection(SqlCeConnection.ToSqliteConnectionString(connectionString ?? LocalConnectionString, SqliteOpenMode.ReadWrite)))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "VACUUM";
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }
}
