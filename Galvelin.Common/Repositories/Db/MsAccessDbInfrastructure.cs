/*
 * Runs SQL against an OLE DB data source, reports its DatabaseType as MsAccess, and is exported to
 * MEF so DbInfrastructureManager can discover it. Initialize must be called first to store the
 * connection string and command timeout. Reads through GetResultData always open a connection of
 * their own. Writes through CudOperation use an open transaction's connection when
 * StartTransaction has begun one, and otherwise open and close a connection per call. Stored
 * procedures and bulk inserts throw NotSupportedException.
 */
using Galvelin.Common.Entities;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Galvelin.Common.Repositories.Db
{
    [Export(typeof(IDbInfrastructure))]
    internal class MsAccessDbInfrastructure : DbRepositoryBase, IDbInfrastructure
    {
        /// <summary>
        /// Set as CommandTimeout, in seconds, on every command; it stays 30 until Initialize
        /// supplies another value.
        /// </summary>
        private int _commandTimeout = 30;

        public void Initialize(string connectionString, int commandTimeout = 30)
        {
            ConnectionString = connectionString;
            _commandTimeout = commandTimeout;

            if (string.IsNullOrEmpty(ConnectionString))
            {
                LoggingService.WriteMessageToLog(string.Format(ErrorMessages.DefaultErrorMessage, this,
                                                            "Initialize", ErrorMessages.ConnStrIsNullOrEmpty));
                throw new ArgumentException(ErrorMessages.ConnStrIsNullOrEmpty);
            }
        }

        /// <summary>
        /// Inside a transaction this returns the transaction's connection, which must stay open.
        /// Otherwise it returns a newly opened connection that the caller owns and must dispose.
        /// </summary>
        public IDbConnection CreateOrGetExistingConnection()
        {
            IDbConnection connection;

            if (CurrentDbTransaction == null)
            {
                connection = new OleDbConnection(ConnectionString);
                connection.Open();
            }
            else
                connection = CurrentDbTransaction.Connection;

            return connection;
        }

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.MsAccess; }
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// Null unless a transaction begun by StartTransaction is still open; the inherited
        /// CommitTransaction and RollBackTransaction reset it.
        /// </summary>
        public IDbConnection Connection
        {
            get { return CurrentDbConnection; }
        }

        public IDbTransaction Transaction
        {
            get { return CurrentDbTransaction; }
        }

        /// <summary>
        /// Starts transaction.
        /// </summary>
        public void StartTransaction()
        {
            // Each call opens a new connection. The transaction stays active until
            // CommitTransaction or RollBackTransaction is called on this same instance.
            var conn = new OleDbConnection(ConnectionString);
            conn.Open();
            // The connection is kept in CurrentDbConnection alongside the transaction.
            CurrentDbConnection = conn;
            CurrentDbTransaction = conn.BeginTransaction();
        }

        public object ExecStoredProcedure(string procedureName, Func<IDataReader, object> dataMapper, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns -1 for an empty statement or when there is no identity.
        /// </summary>
        public int CudOperation(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            if (string.IsNullOrEmpty(sqlStatement))
                return -1;

            // A nullable type is requested so that a result converted to null maps to -1 below
            // instead of failing on the cast.
            var id = DataItemsManager<int?>(sqlStatement, parameters);

            if (id == null)
                return -1;

            return (int)id;
        }

        public TResult CudOperation<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            // An empty statement throws ArgumentNullException here, whereas the non-generic
            // overload returns -1.
            if (string.IsNullOrEmpty(sqlStatement))
                throw new ArgumentNullException("sqlStatement", string.Format("Null instead of parameter '{0}'.", "sqlStatement"));

            return DataItemsManager<TResult>(sqlStatement, parameters);
        }

        public void BulkInsert(DataTable table, IDictionary<string, string> mapping = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always opens its own connection and does not attach CurrentDbTransaction, so these reads
        /// run outside any open transaction.
        /// </summary>
        public TEntity GetResultData<TEntity>(string sqlStatement,
                                              Func<IDataReader, TEntity> transformationMethod,
                                              IEnumerable<QueryParameter<SqlDbType, object>> parameters = null, int rowsCount = -1)
        {
            try
            {
                using (var conn = new OleDbConnection(ConnectionString))
                {
                    using (var cmd = new OleDbCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        // With the default rowsCount of -1, or any value up to 0, the statement is
                        // sent unchanged. A positive value such as 10 makes the base class rewrite
                        // a leading SELECT into SELECT TOP(10).
                        cmd.CommandText = AddToSqlFetchedRowsCountLimitation(sqlStatement, rowsCount);
                        cmd.CommandTimeout = _commandTimeout;
                        if (parameters != null) AddParametersToCommand(cmd, parameters);
                        conn.Open();

                        // transformationMethod is called only when the reader has at least one
                        // row, and it reads the rows itself. With no rows the result is
                        // default(TEntity), for example null for a class or 0 for int.
                        using (var reader = cmd.ExecuteReader())
                            return !reader.HasRows ? default(TEntity) : transformationMethod(reader);
                    }
                }
            }
            catch (Exception e)
            {
                // The transformation method's name serves as the operation name in the log entry.
                // The bare throw then rethrows the original exception with its stack trace.
                LoggingService.WriteMessageToLog(string.Format(ErrorMessages.DefaultErrorMessage, this, transformationMethod.Method.Name,
                         string.Format("{0}, SqlStatement: {1}", e.Message, sqlStatement)));
                throw;
            }
        }

        private TResult DataItemsManager<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            // Inside a transaction the writes run on the transaction's connection, so
            // RollBackTransaction undoes them.
            var connection = (OleDbConnection)CreateOrGetExistingConnection();
            try
            {
                using (var cmd = new OleDbCommand())
                {
                    cmd.Connection = connection;
                    cmd.Transaction = (OleDbTransaction)CurrentDbTransaction;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlStatement;
                    cmd.CommandTimeout = _commandTimeout;
                    if (parameters != null) AddParametersToCommand(cmd, parameters);
                    cmd.ExecuteNonQuery();
                    // The write's parameters are removed so the identity query is sent without
                    // them.
                    cmd.Parameters.Clear();

                    // @@Identity holds the last identity value generated on this connection, so it
                    // must be read on the same connection straight after the write.
                    cmd.CommandText = @"Select @@Identity";
                    return cmd.ExecuteScalar().ConvertType<TResult>();
                }
            }
            finally
            {
                // Only a connection opened for this call is closed; the transaction's stays open.
                if (CurrentDbTransaction == null)
                    connection.Dispose();
            }
        }

        private void AddParametersToCommand(OleDbCommand command, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            // OLE DB binds the parameters by their order in the statement; a null value is sent
            // as DBNull.
            foreach (var parameter in parameters)
                command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value).Direction = parameter.Direction;
        }
    }
}
