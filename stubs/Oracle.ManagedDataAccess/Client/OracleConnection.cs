// Stand-in for Oracle.ManagedDataAccess (the Framework build is not served): a connection that
// keeps its connection string but cannot reach a server, as no Oracle client or server is here.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleConnection : DbConnection
    {
        private ConnectionState _state = ConnectionState.Closed;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database => string.Empty;

        public override string DataSource => new OracleConnectionStringBuilder(ConnectionString ?? string.Empty).DataSource;

        public override string ServerVersion => throw new InvalidOperationException("The connection is closed.");

        public override ConnectionState State => _state;

        public override void Open()
        {
            if (string.IsNullOrEmpty(ConnectionString))
                throw new InvalidOperationException("The connection string has not been set.");

            // Every open fails here, even with a valid connection string, whereas the real
            // OracleConnection connects or throws OracleException.
            throw new NotSupportedException(string.Format("Cannot connect to '{0}': no Oracle client is available here.", DataSource));
        }

        public override void Close()
        {
            _state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("The connection is closed.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("The connection is closed.");
        }

        protected override DbCommand CreateDbCommand()
        {
            // The real connection returns an OracleCommand here even while closed.
            throw new NotSupportedException("No Oracle client is available here.");
        }
    }
}
