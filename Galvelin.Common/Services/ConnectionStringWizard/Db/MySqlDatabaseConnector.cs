/*
 * Fixes the base connector to MySQL and replaces the database listing so each name is read from
 * the database_name column rather than the first column. The connection test is inherited
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public class MySqlDatabaseConnector : DatabaseConnector
    {
        public MySqlDatabaseConnector() : base(DatabaseType.MySqlServer)
        {
        }

        // MySql.Data's "Databases" schema begins with the catalog ("def"); the database name is in database_name.
        public override IList<string> GetDatabasesNamesList(string connectionString)
        {
            try
            {
                // Builds the MySqlConnection directly because the base class's connection factory
                // is private; errors are still rethrown as
                // ConnectionStringWizardDatabaseException, as in the base.
                using (var connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    var data = connection.GetSchema("Databases");
                    connection.Close();

                    return data.Rows.Cast<DataRow>().Select(row => row["database_name"].ToString()).ToList();
                }
            }
            catch (Exception e)
            {
                throw new ConnectionStringWizardDatabaseException(e.Message);
            }
        }
    }
}
