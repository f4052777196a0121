using Galvelin.Common.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galvelin.Common.Repositories.Db
{
    public class DbRepositoryBase
    {
        protected IDbTransaction CurrentDbTransaction;
        protected IDbConnection CurrentDbConnection;

        /// <summary>
        /// Commits current transaction and releases transaction object if any exists.
        /// </summary>
        public void CommitTransaction()
        {
            if (CurrentDbTransaction == null)
                return;
            try
            {
                CurrentDbTransaction.Commit();
            }
            finally
            {
                // Cleanup runs in finally, so the transaction and connection are released even
                // when Commit throws.
                CurrentDbTransaction.Dispose();
                CurrentDbTransaction = null;

                // for when the transaction spawned the connection
                if (CurrentDbConnection != null)
                    CurrentDbConnection.Dispose();
                CurrentDbConnection = null;
            }
        }

        /// <summary>
        ///     Rollbacks current transaction and releases transaction object if any exists.
        /// </summary>
        public void RollBackTransaction()
        {
            if (CurrentDbTransaction == null)
                return;
            try
            {
                CurrentDbTransaction.Rollback();
            }
            finally
            {
                // Like commit, cleanup runs even when Rollback throws.
                CurrentDbTransaction.Dispose();
                CurrentDbTransaction = null;

                // for when the transaction spawned the connection
                if (CurrentDbConnection != null)
                    CurrentDbConnection.Dispose();
                CurrentDbConnection = null;
            }
        }

        /// <summary>
        ///     Checks whether the submitted string can be embedded in SQL expressions.
        /// </summary>
        /// <param name="s">A string to be checked</param>
        public bool IsStringSafe(string s)
        {
            if (string.IsNullOrEmpty(s))
                return true;
            if (s.Contains(";"))
                return false;
            if (s.Contains("'"))
                return false;
            if (s.Contains(")"))
                return false;
            if (s.Contains("("))
                return false;
            return true;
        }

        /// <summary>
        /// Same as IsStringSafe but accepts parentheses.
        /// </summary>
        public bool IsStringSafeWithOutBrackets(string s)
        {
            if (string.IsNullOrEmpty(s))
                return true;
            if (s.Contains(";"))
                return false;
            if (s.Contains("'"))
                return false;
            return true;
        }

        protected object GetParametersFromCommand(IDbCommand dbCommand, IEnumerable<QueryParameter<SqlDbType, object>> parameters)
        {
            if (dbCommand == null)
                throw new ArgumentNullException("dbCommand");

            if (parameters == null)
                throw new ArgumentNullException("parameters");

            // A copy, so the caller's sequence is not changed; values read from the command
            // overwrite matching entries by exact name.
            var commandParameters = parameters.ToList();

            foreach (IDbDataParameter queryParameter in dbCommand.Parameters)
            {
                var propExists = commandParameters.FirstOrDefault(x => x.Name == queryParameter.ParameterName);

                if (propExists == null)
                    commandParameters.Add(new QueryParameter<SqlDbType, object>
                                          {
                                              Name = queryParameter.ParameterName,
                                              Direction = queryParameter.Direction,
                                              Value = queryParameter.Value
                                          });
                else
                    propExists.Value = queryParameter.Value;
            }

            // Returns the QueryParameter object named OperationStatus, not its value, or null when
            // there is none.
            return
                commandParameters.FirstOrDefault(x => x.Name == "OperationStatus");
        }

        /// <summary>
        /// Gets number of rows to be fetched from db dependant of connection provider.
        /// </summary>
        /// <param name="selectStatement">Select statement to be modified in accordance with count constraint.</param>
        /// <returns></returns>
        public virtual string AddToSqlFetchedRowsCountLimitation(string selectStatement)
        {
            return AddToSqlFetchedRowsCountLimitation(selectStatement, 0);
        }

        /// <summary>
        /// Gets number of rows to be fetched from db dependant of connection provider.
        /// </summary>
        /// <param name="selectStatement">Select statement to be modified in accordance with count constraint.</param>
        /// <param name="rowsCount">Maximum rows to be fetched.</param>
        /// <returns></returns>
        public virtual string AddToSqlFetchedRowsCountLimitation(string selectStatement, int rowsCount)
        {
            if(selectStatement == null)
                throw new ArgumentNullException("selectStatement");

            // Zero or a negative number means no limit, which is how the default of -1 in callers
            // leaves statements unchanged.
            if(rowsCount <= 0)
                return selectStatement;

            // Without Multiline, ^ matches only at the start of the statement, so only the outer
            // SELECT gets TOP added.
            var rgx = new Regex(@"^\s*select\s+", RegexOptions.IgnoreCase);
            // Produces, for example, "SELECT TOP(10) * FROM t" for the input "select * from t"
            // with rowsCount 10.
            var statementToReturn =  rgx.Replace(selectStatement, string.Format("SELECT TOP({0}) ", rowsCount));

            if (string.IsNullOrEmpty(statementToReturn))
                return selectStatement;

            return statementToReturn;
        }
    }
}
