/*
 * Runs SQL against a SQL Server Compact database through SqlCeConnection and SqlCeCommand, and is
 * exported to MEF importers as IDbInfrastructure. Initialize must be called first, because every
 * other method opens connections with the connection string it stores. StartTransaction keeps a
 * connection and a transaction in the inherited CurrentDbConnection and CurrentDbTransaction.
 * CreateOrGetExistingConnection, BulkInsert and both CudOperation overloads use that transaction's
 * connection when it is set, while GetResultData and ExecStoredProcedure always open their own.
 * Writes go through DataItemsManager, which runs the statement and then reads @@Identity as its
 * result.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using ErikEJ.SqlCe;

namespace Galvelin.Common.SqlCe
{
   [Export(typeof(IDbInfrastructure))]
   internal class SqlCeDbInfrastructure : DbRepositoryBase, IDbInfrastructure
   {
      /// <summary>
      /// The string is stored before it is checked, so a null or empty value stays on the instance
      /// even though the call logs and throws. commandTimeout is accepted but not read here.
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

      /// <summary>
      /// With no current transaction this returns a newly opened connection that the caller must
      /// dispose. Inside a transaction it returns the transaction's shared connection, and
      /// disposing that would close the connection the transaction runs on.
      /// </summary>
      public IDbConnection CreateOrGetExistingConnection()
      {
         IDbConnection conn;
         if (CurrentDbTransaction == null)
         {
            conn = new SqlCeConnection(ConnectionString);
            conn.Open();
         }
         else
         {
            conn = CurrentDbTransaction.Connection;
         }
         return conn;
      }

      public DatabaseType DatabaseType
      {
         get { return DatabaseType.SqlCe; }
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
      /// Each call opens a fresh connection and begins a transaction on it. Later calls in this
      /// class check the stored transaction to decide whether to join it.
      /// </summary>
      public void StartTransaction()
      {
         CurrentDbConnection = new SqlCeConnection(ConnectionString);
         CurrentDbConnection.Open();
         CurrentDbTransaction = CurrentDbConnection.BeginTransaction();
      }

      /// <summary>
      /// A null parameters sequence returns null without touching the database, so a procedure with
      /// no parameters needs an empty sequence. The call runs on its own connection, outside any
      /// current transaction. The mapper must consume the reader before returning, because the
      /// reader, command and connection are disposed when the method exits. A null mapper still
      /// executes the procedure and then returns null.
      /// </summary>
      public object ExecStoredProcedure(string procedureName, Func<IDataReader, object> dataMapper, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters)
      {
         if (parameters == null)
         {
            return null;
         }

         using (var connection = new SqlCeConnection(ConnectionString))
         using (var command = new SqlCeCommand())
         {
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = procedureName;

            AddParametersToCommand(command, parameters);

            connection.Open();
            using (var dataReader = command.ExecuteReader())
            {
               return dataMapper == null ? null : dataMapper(dataReader);
            }
         }
      }

      /// <summary>
      /// Returns -1 for an empty statement, and also when the identity value read after the
      /// statement converts to null.
      /// </summary>
      public int CudOperation(string sqlStatement, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
      {
         if (string.IsNullOrEmpty(sqlStatement))
         {
            return -1;
         }

         var result = DataItemsManager<int?>(sqlStatement, parameters);
         return result ?? -1;
      }

      /// <summary>
      /// Unlike the int overload, this throws ArgumentNullException for an empty statement as well
      /// as a null one.
      /// </summary>
      public TResult CudOperation<TResult>(string sqlStatement, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
      {
         if (string.IsNullOrEmpty(sqlStatement))
         {
            throw new ArgumentNullException("sqlStatement", string.Format("Null instead of parameter '{0}'.", "sqlStatement"));
         }
         return DataItemsManager<TResult>(sqlStatement, parameters);
      }

      /// <summary>
      /// Inside a transaction this reuses its connection and passes the transaction to
      /// SqlCeBulkCopy. Otherwise it opens a private connection, and the cast passes null as the
      /// transaction. The finally block disposes only that private connection, so a transaction's
      /// connection stays open for later statements.
      /// </summary>
      public void BulkInsert(DataTable table, System.Collections.Generic.IDictionary<string, string> mapping = null)
      {
         SqlCeConnection bulkConnection = CurrentDbTransaction == null
                     ? new SqlCeConnection(ConnectionString)
                     : (SqlCeConnection)CurrentDbTransaction.Connection;
         try
         {
            if (CurrentDbTransaction == null)
            {
               bulkConnection.Open();
            }
            using (var copy = new SqlCeBulkCopy(bulkConnection, SqlCeBulkCopyOptions.Default,
                                                (SqlCeTransaction)CurrentDbTransaction))
            {
               // Rows are written to the table named by DataTable.TableName, so the table must
               // carry the destination name.
               copy.DestinationTableName = table.TableName;
               if (mapping != null)
               {
                  foreach (var columnMappping in mapping)
                  {
                     copy.ColumnMappings.Add(columnMappping.Key, columnMappping.Value);
                  }
               }
               copy.WriteToServer(table);
            }
         }
         finally
         {
            if (CurrentDbTransaction == null)
            {
               bulkConnection.Dispose();
            }
         }
      }

      /// <summary>
      /// The timer covers opening the connection and executing the reader, but not the time spent
      /// in transformationMethod. The query always runs on a new connection, outside any current
      /// transaction. rowsCount defaults to -1 before it is handed to
      /// AddToSqlFetchedRowsCountLimitation. A failure is logged with the mapper's method name and
      /// the raw SQL, and the bare throw then rethrows it with its original stack.
      /// </summary>
      public TEntity GetResultData<TEntity>(string sqlStatement, Func<IDataReader, TEntity> transformationMethod, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters = null, int rowsCount = -1)
      {
         try
         {
            var queryLogger = new SqlQueryTimeLogger();
            queryLogger.Begin();

            using (var connection = new SqlCeConnection(ConnectionString))
            using (var command = new SqlCeCommand())
            {
               command.Connection = connection;
               command.CommandType = CommandType.Text;
               command.CommandText = AddToSqlFetchedRowsCountLimitation(sqlStatement, rowsCount);
               if(parameters != null) AddParametersToCommand(command, parameters);

               connection.Open();
               using (var dataReader = command.ExecuteReader())
               {
                  queryLogger.End(sqlStatement, parameters != null ? parameters.ToList() : null);
                  return transformationMethod(dataReader);
               }
            }
         }
         catch (Exception e)
         {
            LoggingService.WriteMessageToLog(string.Format(ErrorMessages.DefaultErrorMessage, this,
                                                            transformationMethod.Method.Name,
                                                            string.Format("{0}, SqlStatement: {1}",e.Message, sqlStatement)));
            throw;
         }
      }

      private TResult DataItemsManager<TResult>(string sqlStatement, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters = null)
      {
         var queryLogger = new SqlQueryTimeLogger();
         queryLogger.Begin();
         using (var connection = new SqlCeConnection(ConnectionString))
         using (var command = new SqlCeCommand())
         {
            // Inside a transaction the command runs on the transaction's connection and is
            // enlisted in it. The local connection is still opened and disposed, but no command
            // runs on it.
            command.Connection = CurrentDbTransaction == null ? connection : (SqlCeConnection)CurrentDbTransaction.Connection;
            command.CommandType = CommandType.Text;
            command.Transaction = CurrentDbTransaction as SqlCeTransaction;
            command.CommandText = sqlStatement;
            if (parameters != null)
            {
               AddParametersToCommand(command, parameters);
            }

            connection.Open();
            command.ExecuteNonQuery();
            // The same command is reused, so the identity is read on the connection that ran the
            // statement. @@Identity is scoped to a connection, so reading it on another connection
            // would miss it.
            command.CommandText = "Select @@Identity";
            var result = command.ExecuteScalar();

            queryLogger.End(sqlStatement, parameters != null ? parameters.ToList() : null);
            return result.ConvertType<TResult>();
         }
      }

      /// <summary>
      /// Null values become DBNull.Value, because ADO.NET treats a parameter whose Value is null as
      /// unset. The sequence itself must not be null, which is why callers check it or return
      /// early.
      /// </summary>
      private void AddParametersToCommand(SqlCeCommand command, System.Collections.Generic.IEnumerable<QueryParameter<SqlDbType, object>> parameters)
      {
         foreach (var queryParameter in parameters)
         {
            var parameter = command.Parameters.Add(queryParameter.Name, queryParameter.Type);
            parameter.Direction = queryParameter.Direction;
            parameter.Value = queryParameter.Value ?? DBNull.Value;
         }
      }
   }
}
