// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact is not served and does not run here):
// the members the parts call, doing the work over SQLite (Microsoft.Data.Sqlite). The database file named by
// "Data Source" is a SQLite file; the other SQL CE keywords (Max Database Size, Case Sensitive, ...) have no SQLite
// counterpart and are dropped. Like SQL CE, opening needs an existing file (SqlCeEngine.CreateDatabase makes one).
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        internal SqliteConnection Inner { get; private set; }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return GetDataSource(_connectionString); }
        }

        public override string ServerVersion
        {
            get { return Inner != null ? Inner.ServerVersion : null; }
        }

        public override ConnectionState State
        {
            get { return Inner != null ? Inner.State : ConnectionState.Closed; }
        }

        public override void Open()
        {
            if (Inner == null)
            {
                Inner = new SqliteConnection(ToSqliteConnectionString(_connectionString, SqliteOpenMode.ReadWrite));
            }
            Inner.Open();
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlCeTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The file path of "Data Source"; backslashes become the platform separator off Windows.
        /// </summary>
        internal static string GetDataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            object value;
            if (!builder.TryGetValue("Data Source", out value) && !builder.TryGetValue("DataSource", out value))
            {
                throw new ArgumentException("The connection string has no Data Source.");
            }
            return Path.DirectorySeparatorChar == '\\' ? (string)value : ((string)value).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// SQL CE keeps no pool, and a pooled SQLite handle would outlive a deleted and re-created file.
        /// </summary>
        internal static string ToSqliteConnectionString(string connectionString, SqliteOpenMode mode)
        {
            return new SqliteConnectionStringBuilder
            {
                DataSource = GetDataSource(connectionString),
                Mode = mode,
                Pooling = false
            }.ToString();
        }
    }
}
