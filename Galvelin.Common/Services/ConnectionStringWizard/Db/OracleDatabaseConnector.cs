using System.Collections.Generic;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db
{
    public class OracleDatabaseConnector : DatabaseConnector
    {
        public OracleDatabaseConnector() : base(DatabaseType.OracleServer)
        {
        }

        /// <summary>
        /// Always returns null, not an empty list. Callers such as
        /// ConnectionStringWizardModel.GetDatabasesNamesList pass that null on, so consumers must
        /// handle it.
        /// </summary>
        public override IList<string> GetDatabasesNamesList(string connectionString)
        {
            return null;
            // for Oracle we can put user names here, now we do not need it because we select the user inside the connect string
            // https://stackoverflow.com/questions/9549364/how-do-i-retrieve-a-list-of-schemas-for-an-oracle-database
        }
    }
}
