/*
 * Declares the database operations the rest of the code calls. It is set up with a connection
 * string and command timeout, opens or reuses a connection and runs transactions. It also executes
 * stored procedures, insert/update/delete statements, bulk inserts and mapped queries, with
 * parameters typed by SqlDbType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;

namespace Galvelin.Common.Repositories.Db
{
    /// <summary>
    /// Runs SQL against one database. Implementations are found by DbInfrastructureFactory through
    /// their DatabaseType.
    /// </summary>
    public interface IDbInfrastructure
    {
        /// <summary>
        /// Takes the connection string and a command timeout that defaults to 30. The properties
        /// below expose the stored string and the connection and transaction in use.
        /// </summary>
        void Initialize(string connectionString, int commandTimeout = 30);
        IDbConnection CreateOrGetExistingConnection();

        DatabaseType DatabaseType { get; }
        string ConnectionString { get; }
        IDbConnection Connection { get; }
        IDbTransaction Transaction { get; }

        void StartTransaction();
        void CommitTransaction();
        void RollBackTransaction();

        object ExecStoredProcedure(string procedureName, Func<IDataReader, object> dataMapper, IEnumerable<QueryParameter<SqlDbType, object>> parameters);
        int CudOperation(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null);
        TResult CudOperation<TResult>(string sqlStatement, IEnumerable<QueryParameter<SqlDbType, object>> parameters = null);
        void BulkInsert(DataTable table, IDictionary<string, string> mapping = null);
        TEntity GetResultData<TEntity>(string sqlStatement, Func<IDataReader, TEntity> transformationMethod,
                                       IEnumerable<QueryParameter<SqlDbType, object>> parameters = null, int rowsCount = -1);
    }
}
