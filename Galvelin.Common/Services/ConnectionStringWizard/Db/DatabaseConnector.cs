/*
 * Opens a provider connection for SQL Server, Oracle or MySQL, chosen by the type fixed at
 * construction, either to test it or to list its databases. Each operation opens and closes its
 * own connection within one call. Any failure is rethrown as
 * ConnectionStringWizardDatabaseException carrying the original message, which is what callers
 * catch to recognise connection problems. Subclasses pass their type through the protected
 * constructor and may replace the database listing.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public interface IDatabaseConnector
    {
        IList<string> GetDatabasesNamesList(string connectionString);
        void TestConnection(string connectionString);
    }

    public class DatabaseConnector : IDatabaseConnector
    {
        private readonly DatabaseType _databaseType;
        /// <summary>
        /// Protected, so instances exist only through subclasses that pin the database type.
        /// </summary>
        protected DatabaseConnector(DatabaseType databaseType)
        {
            _databaseType = databaseType;
        }

        public virtual IList<string> GetDatabasesNamesList(string connectionString)
        {
            try
            {
                using (var connection = GetConnection(connectionString))
                {
                    connection.Open();
                    var data = connection.GetSchema("Databases");
                    connection.Close();

                    // Takes each schema row's first column as the database name; the MySQL
                    // subclass overrides this to read a named column.
                    return data.Rows.Cast<System.Data.DataRow>().Select(row => row.ItemArray[0].ToString()).ToList();
                }
            }
            catch (Exception e)
            {
                throw new ConnectionStringWizardDatabaseException(e.Message);
            }
        }

        /// <summary>
        /// Not virtual, so every subclass tests by a bare open and close.
        /// </summary>
        public void TestConnection(string connectionString)
        {
            try
            {
                using (var connection = GetConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                // Only the message is carried into the new exception; callers rely on this
                // exception type to detect a failed connection.
                throw new ConnectionStringWizardDatabaseException(e.Message);
            }
        }

        private DbConnection GetConnection(string connectionString)
        {
            switch (_databaseType)
            {
                case DatabaseType.SqlServer:
                    return new SqlConnection(connectionString);
                case DatabaseType.OracleServer:
                    return new OracleConnection(connectionString);
                case DatabaseType.MySqlServer:
                    return new MySqlConnection(connectionString);
                default:
                    // Thrown for any other type, and because it is raised inside the callers' try
                    // blocks it reaches them rewrapped as the wizard exception.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
