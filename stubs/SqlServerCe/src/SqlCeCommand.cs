// Stand-in for System.Data.SqlServerCe.SqlCeCommand: the members the parts call, run as a SQLite command on the
// connection's SQLite handle. The few SQL CE forms SQLite lacks are rewritten first (see SqlCeDialect).
using System.Data.Common;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqliteCommand _inner;

        public SqlCeCommand()
        {
            CommandType = CommandType.Text;
            CommandTimeout = 30;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection { get; set; }

        public new SqlCeTransaction Transaction { get; set; }

        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlCeTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        public override void Cancel()
        {
            if (_inner != null)
            {
                _inner.Cancel();
            }
        }

        /// <summary>
        /// Prepare does nothing in this stub, whereas SqlCeCommand.Prepare compiles the command at
        /// the data source ahead of execution; here every execution builds a fresh SQLite command
        /// in BuildInner anyway.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            return BuildInner().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
            {
                return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(BuildInner().ExecuteReader(behavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _inner != null)
            {
                _inner.Dispose();
                _inner = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A new SQLite command for the current text, connection, transaction and parameters.
        /// </summary>
        private SqliteCommand BuildInner()
        {
            if (Connection == null || Connection.Inner == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            if (_inner != null)
            {
                _inner.Dispose();
            }
            // CommandType is handed on to SqliteCommand, which accepts only Text, so
            // CommandType.TableDirect (with which SQL CE opens a table by name) fails here with an
            // ArgumentException.
            _inner = new SqliteCommand(SqlCeDialect.ToSqlite(CommandText), Connection.Inner,
                                       Transaction != null ? Transaction.Inner : null)
            {
                CommandType = CommandType,
                CommandTimeout = CommandTimeout
            };
            foreach (var parameter in _parameters.Cast<SqlCeParameter>())
            {
                _inner.Parameters.Add(parameter.ToSqlite());
            }
            return _inner;
        }
    }
}
