using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using MySql.Data.MySqlClient;

namespace Galvelin.Common.MySql
{
    /// <summary>
    /// MySQL/MariaDB connections and transactions for repositories that run their own SQL on the
    /// connection it hands out (PRIROTIA's claims database). With no transaction open, each
    /// connection is the caller's to dispose; once StartTransaction has run, the transaction's
    /// connection is shared until it is committed or rolled back. The command helpers of the other
    /// back-ends are not called on this one and are not supported.
    /// </summary>
    [Export(typeof(IDbInfrastructure))]
    public class MySqlDbInfrastructure : DbRepositoryBase, IDbInfrastructure
    {
        public DatabaseType DatabaseType
        {
            get { return DatabaseType.MySqlServer; }
        }

        public string ConnectionString { get; private set; }

        public IDbConnection Connection
        {
            get { return CurrentDbConnection; }
        }

        public IDbTransaction Transaction
        {
            get { return CurrentDbTransaction; }
        }

        /// <summary>
        /// The repositories give each command its own timeout, so commandTimeout is not kept.
        /// </summary>
        public void Initialize(string connectionString, int commandTimeout = 30)
        {
            ConnectionString = connectionString;
            if (string.IsNullOrEmpty(ConnectionString))
            {
                LoggingService.WriteMessageToLog(string.Format(ErrorMessages.DefaultErrorMessage, this, "Initialize", ErrorMessages.ConnStrIsNullOrEmpty));
                throw new ArgumentException(ErrorMessages.ConnStrIsNullOrEmpty);
            }
        }

        public IDbConnection CreateOrGetExistingConnection()
        {
            if (CurrentDbTransaction != null)
            {
                return CurrentDbTransaction.Connection;
            }

            var connection = new MySqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public void StartTransaction()
        {
            CurrentDbConnection = new MySqlConnection(ConnectionString);
            CurrentDbConnection.Open();
            CurrentDbTransaction = CurrentDbConnection.BeginTransaction();
        }

        public object ExecStoredProcedure(string procedureName, Func<IDataReader, object> dataMapper, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            throw new NotSupportedException();
        }

        public int CudOperation(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            throw new NotSupportedException();
        }

        public TResult CudOperation<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            throw new NotSupportedException();
        }

        public void BulkInsert(DataTable table, IDictionary<string, string> mapping = null)
        {
            throw new NotSupportedException();
        }

        public TEntity GetResultData<TEntity>(string sqlStatement, Func<IDataReader, TEntity> transformationMethod,
                                              IEnumerable<QueryParameter<SqlDbType, object>> parameters = null, int rowsCount = -1)
        {
            throw new NotSupportedException();
        }
    }
}
