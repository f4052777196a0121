/*
 * Runs SQL Server commands behind the IDbInfrastructure contract and is exported to MEF under that
 * interface. Initialize must be called first, because it sets the connection string and command
 * timeout that every command uses. StartTransaction stores a connection and transaction in the
 * inherited CurrentDbConnection and CurrentDbTransaction. CudOperation, BulkInsert and
 * CreateOrGetExistingConnection then run on that transaction, while GetResultData, both
 * ExecStoredProcedure overloads and the protected helpers always open a connection of their own.
 * Most statements are timed by SqlQueryTimeLogger, which receives the statement only after it
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;

namespace Galvelin.Common.SqlServer
{
    [Export(typeof(IDbInfrastructure))]
    public class SqlDbInfrastructure : DbRepositoryBase, IDbInfrastructure
    {
        /// <summary>
        /// Seconds per command, replaced by Initialize. A value of 0 means no limit for SqlCommand.
        /// </summary>
        private int _commandTimeout = 30;

        #region Properties

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.MSSql; }
        }

        /// <summary>
        /// Declared with new, so it hides the base member: code that reaches this object as
        /// DbRepositoryBase sees the base value, not this one.
        /// </summary>
        public new string ConnectionString { get; private set; }

        public IDbConnection Connection
        {
            get { return CurrentDbConnection; }
        }

        public IDbTransaction Transaction
        {
            get { return CurrentDbTransaction; }
        }

        #endregion

        #region IDbInfrastructure members

        /// <summary>
        /// The connection string and timeout are stored before the check, so a failed call still
        /// leaves them set. A null or empty string is logged and throws ArgumentException.
        /// </summary>
        public void Initialize(string connectionString, int commandTimeout = 30)
        {
            ConnectionString = connectionString;
            _commandTimeout = commandTimeout;

            if (string.IsNullOrEmpty(ConnectionString))
            {
                LoggingService.WriteMessageToLog(String.Format(ErrorMessages.DefaultErrorMessage, this, "Initialize", ErrorMessages.ConnStrIsNullOrEmpty));
                throw new ArgumentException(ErrorMessages.ConnStrIsNullOrEmpty);
            }
        }

        /// <summary>
        /// With no transaction, a newly opened connection is returned and the caller must dispose
        /// it. Within a transaction, the transaction's own connection is returned and must stay
        /// open until the transaction ends.
        /// </summary>
        public IDbConnection CreateOrGetExistingConnection()
        {
            IDbConnection connection;

            if (CurrentDbTransaction == null)
            {
                connection = new SqlConnection(ConnectionString);
                connection.Open();
            }
            else
            {
                connection = CurrentDbTransaction.Connection;
            }

            return connection; 
        }

        /// <summary>
        /// Replaces the current connection and transaction, and later CudOperation and BulkInsert
        /// calls run inside this transaction.
        /// </summary>
        public void StartTransaction()
        {
            CurrentDbConnection = new SqlConnection(ConnectionString);
            CurrentDbConnection.Open();
            CurrentDbTransaction = CurrentDbConnection.BeginTransaction();
        }
       
        /// <summary>
        /// A null name or parameter list throws ArgumentNullException. A null dataMapper is
        /// allowed, and the mapped result is then null.
        /// </summary>
        public object ExecStoredProcedure(string procedureName, Func<IDataReader, object> dataMapper,
            IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            if (procedureName == null)
                throw new ArgumentNullException("procedureName");
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            using (var connection = new SqlConnection(ConnectionString))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = _commandTimeout;
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = procedureName;

                    AddParametersToCommand(cmd, parameters);

                    connection.Open();
                    object mappedResult;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // The mapper must finish with the reader here, because the reader and the
                        // connection are closed right after.
                        mappedResult = dataMapper != null ? dataMapper(reader) : null;
                    }

                    // An "OperationStatus" parameter, normally declared as output, takes
                    // priority. It is read once the reader is closed. If it holds a value, the
                    // mapped rows are discarded.
                    object operationResult = cmd.Parameters.Contains("OperationStatus")
                                      ? cmd.Parameters["OperationStatus"].Value : DBNull.Value;

                    // For example, an OperationStatus of 2 returns the boxed 2 even when the
                    // mapper built a list, while a DBNull status returns the mapper's result.
                    return operationResult != DBNull.Value
                               ? operationResult : mappedResult;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the other overload, but the status is stored on a new
        /// OperationResultObject instead of replacing the result.
        /// </summary>
        public OperationResultObject ExecStoredProcedure(string procedureName,
            Func<IDataReader, OperationResultObject, OperationResultObject> dataMapper,
            IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            if (procedureName == null)
                throw new ArgumentNullException("procedureName");
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            using (var connection = new SqlConnection(ConnectionString))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = _commandTimeout;
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = procedureName;

                    AddParametersToCommand(cmd, parameters);

                    connection.Open();
                    var resultObject = new OperationResultObject();
                    OperationResultObject mappedResult;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // The mapper is skipped when it is null or when the first result set has
                        // no rows. In both cases the new resultObject, which later receives the
                        // status, is what gets returned.
                        mappedResult = dataMapper == null
                                   ? resultObject
                                   : reader.HasRows 
                                         ? dataMapper(reader, resultObject) 
                                         : resultObject;
                    }

                    // Output parameter values are read once the reader is closed, when
                    // SqlClient has filled them in.
                    object operationResult = cmd.Parameters.Contains("OperationStatus")
                                                 ? cmd.Parameters["OperationStatus"].Value
                                                 : DBNull.Value;

                    // A null or DBNull status counts as Failed. Any other value is unboxed to
                    // OperationResultStatus, which needs the boxed value to be of the enum's
                    // underlying type.
                    if (operationResult != DBNull.Value && operationResult != null)
                    {
                        resultObject.OperationResult = (OperationResultStatus)operationResult;
                    }
                    else
                    {
                        resultObject.OperationResult = OperationResultStatus.Failed;
                    }

                    // The status is set on resultObject, so the returned object carries it only
                    // when the mapper returned the object it was given, or when the mapper was
                    // skipped.
                    return mappedResult;
                }
            }
        }

        /// <summary>
        /// Returns the statement's SCOPE_IDENTITY() converted by ConvertType to int?, or -1 when
        /// the statement is null or empty or the converted value is null. For example, an INSERT
        /// that creates identity 17 returns 17.
        /// </summary>
        public int CudOperation(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            if (String.IsNullOrEmpty(sqlStatement)) return -1;

            var id = DataItemsManager<int?>(sqlStatement, parameters);
            return !id.HasValue ? -1 : id.Value;
        }

        /// <summary>
        /// Unlike the int overload, a null or empty statement throws ArgumentNullException instead
        /// of returning -1.
        /// </summary>
        public TResult CudOperation<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            if (string.IsNullOrEmpty(sqlStatement))
                throw new ArgumentNullException("sqlStatement", string.Format("Null instead of parameter '{0}'.", "sqlStatement"));

            return DataItemsManager<TResult>(sqlStatement, parameters);
        }

        /// <summary>
        /// Copies every row of table into the server table named by table.TableName. Mapping keys
        /// are source column names and its values are destination column names; without a mapping,
        /// SqlBulkCopy matches columns by position. Inside a transaction, the transaction's
        /// connection is used and left open; otherwise a new connection is opened and disposed in
        /// finally.
        /// </summary>
        public void BulkInsert(DataTable table, IDictionary<string, string> mapping = null)
        {
            var sqlConnection = (CurrentDbTransaction == null)
                                    ? new SqlConnection(ConnectionString)
                                    : (SqlConnection)CurrentDbTransaction.Connection;

            try
            {
                if (CurrentDbTransaction == null)
                {
                    sqlConnection.Open();
                }

                using (var bulkCopy = new SqlBulkCopy(sqlConnection, SqlBulkCopyOptions.Default, (SqlTransaction)CurrentDbTransaction))
                {
                    bulkCopy.DestinationTableName = table.TableName;

                    if (mapping != null)
                    {
                        foreach (var columnMapPair in mapping)
                        {
                            bulkCopy.ColumnMappings.Add(columnMapPair.Key, columnMapPair.Value);
                        }
                    }

                    bulkCopy.WriteToServer(table);
                }
            }
            finally
            {
                if (CurrentDbTransaction == null)
                {
                    sqlConnection.Dispose(); 
                }
            }
        }

        /// <summary>
        /// Opens its own connection even inside a transaction. The statement and rowsCount, which
        /// defaults to -1, go through AddToSqlFetchedRowsCountLimitation. transformationMethod runs
        /// while the reader is open and must consume it then; its result is returned after the
        /// reader and connection are closed.
        /// </summary>
        public TEntity GetResultData<TEntity>(string sqlStatement, Func<IDataReader, TEntity> transformationMethod, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null, int rowsCount = -1)
        {
            var logger = new SqlQueryTimeLogger();
            logger.Begin();

            try
            {
                using (var connection = new SqlConnection(ConnectionString))
                {
                    using (var cmd = new SqlCommand())
                    {
                        cmd.CommandTimeout = _commandTimeout;
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = AddToSqlFetchedRowsCountLimitation(sqlStatement, rowsCount);

                        if (parameters != null) AddParametersToCommand(cmd, parameters);

                        connection.Open();
                        using (var reader = cmd.ExecuteReader())
                        {
                            var result = transformationMethod(reader);

                            // Timing is logged only when the transformation succeeds.
                            logger.End(sqlStatement, parameters != null ? parameters.ToList() : null);
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line names the transformation method and the statement, and throw;
                // rethrows the same exception with its stack trace intact.
                LoggingService.WriteMessageToLog(String.Format(ErrorMessages.DefaultErrorMessage, this, transformationMethod.Method.Name, String.Format("{0}, SqlStatement: {1}", ex.Message, sqlStatement)));
                throw;
            }
        }

        #endregion
        /*************************************************************************** Methods ***************************************************************************/

        #region Protected Methods

        protected int InsertDataItem(string sqlStatement)
        {
            // Insert, Delete and Update behave the same. Each runs the text without parameters on
            // a new connection outside any transaction, and returns the row count from
            // ExecuteNonQuery rather than an identity.
            return DataItemsManager(sqlStatement);
        }

        protected int DeleteDataItem(string sqlStatement)
        {
            return DataItemsManager(sqlStatement);
        }

        protected int UpdateDataItem(string sqlStatement)
        {
            return DataItemsManager(sqlStatement);
        }
       
        /// <summary>
        /// Timed wrapper around DataItemsManagerWithCustomConStr using the configured connection
        /// string. The timing is logged only if the statement does not throw.
        /// </summary>
        protected int DataItemsManager(string sqlStatement)
        {
            var logger = new SqlQueryTimeLogger();
            logger.Begin();

            var data = DataItemsManagerWithCustomConStr(sqlStatement, ConnectionString);

            logger.End(sqlStatement, null);
            return data;
        }

        /// <summary>
        /// Turns a value into a SQL string literal for building statements by concatenation. It
        /// trims the value, doubles single quotes and wraps it in quotes, so " it's " becomes
        /// 'it''s'. Null or empty gives the bare word NULL, and a string of only spaces gives ''.
        /// </summary>
        protected string Populate(string populateItem)
        {
            return !string.IsNullOrEmpty(populateItem) ? String.Format("'{0}'", populateItem.Trim().Replace("'", "''")) : "NULL";
        }

        #endregion

        /**************************************************************************** Privates ***************************************************************************/

        #region Private Methods

        private int DataItemsManagerWithCustomConStr(string sqlStatement, string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = _commandTimeout;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlStatement;

                    conn.Open();

                    // ExecuteNonQuery returns the number of rows affected, or -1 for statements
                    // other than INSERT, UPDATE and DELETE.
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        protected DataTable GetResultDataTable(string sqlStatement)
        {
            // Returns the table of the first result set the statement produces.
            var ds = GetCRMDataSet(sqlStatement);
            return ds == null ? new DataTable() : ds.Tables[0];
        }

        private DataSet GetCRMDataSet(string sqlStatement)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.CommandTimeout = _commandTimeout;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlStatement;
                    using (var adapter = new SqlDataAdapter { SelectCommand = cmd })
                    {
                        var ds = new DataSet();
                        // Fill opens the closed connection itself and closes it again afterwards,
                        // so no explicit Open is needed.
                        adapter.Fill(ds);
                        return ds;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the transaction's connection when one is active, and leaves it open for later
        /// statements. Otherwise it opens a new connection that is disposed in finally.
        /// </summary>
        private TResult DataItemsManager<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            var logger = new SqlQueryTimeLogger();
            logger.Begin();

            var sqlConnection = (CurrentDbTransaction == null)
                                    ? new SqlConnection(ConnectionString)
                                    : (SqlConnection)CurrentDbTransaction.Connection;
            try
            {
                var result = DataItemsManagerCommon<TResult>(sqlStatement, sqlConnection, parameters);
                logger.End(sqlStatement, parameters != null ? parameters.ToList() : null);
                return result;
            }
            finally
            {
                if (CurrentDbTransaction == null)
                {
                    sqlConnection.Dispose();
                }
            }
        }

        private TResult DataItemsManagerCommon<TResult>(string sqlStatement, SqlConnection dbConnection, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
        {
            using (var cmd = new SqlCommand())
            {
                cmd.CommandTimeout = _commandTimeout;
                cmd.Connection = dbConnection;
                cmd.CommandType = CommandType.Text;
                // This is null outside a transaction. Within one, SqlClient requires the command
                // to carry the connection's pending transaction.
                cmd.Transaction = (SqlTransaction)CurrentDbTransaction;
                // SCOPE_IDENTITY() is the last identity value generated in this batch's scope,
                // so rows inserted by triggers are not counted. It is NULL when the statement
                // inserts nothing.
                cmd.CommandText = sqlStatement + Environment.NewLine + "Select SCOPE_IDENTITY()";

                if (parameters != null)
                    AddParametersToCommand(cmd, parameters);

                // StartTransaction already opened the transaction's connection, so only a new
                // connection needs opening here.
                if (CurrentDbTransaction == null)
                {
                    dbConnection.Open(); 
                }

                // ExecuteScalar returns the first column of the first row. This is the
                // SCOPE_IDENTITY() value, a SQL decimal, only when the statement itself returns no
                // rows first.
                var identity = cmd.ExecuteScalar();
                // Parameters are cleared once the statement has run.
                cmd.Parameters.Clear();

                return identity.ConvertType<TResult>();
            }
        }

        /// <summary>
        /// Each QueryParameter becomes a SqlParameter with its name, type, direction and size. A C#
        /// null value is sent as DBNull.Value, so the server receives SQL NULL.
        /// </summary>
        private void AddParametersToCommand(SqlCommand command, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            foreach (var parameter in parameters)
            {
                var newParameter = command.Parameters.Add(parameter.Name, parameter.Type);
                newParameter.Direction = parameter.Direction;
                newParameter.Value = (parameter.Value ?? DBNull.Value);
                newParameter.Size = parameter.Size;
            }
        }

        #endregion Private Methods
    }
}
