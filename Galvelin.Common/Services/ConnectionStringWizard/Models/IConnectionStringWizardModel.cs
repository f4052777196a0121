/*
 * Holds the state behind the connection string wizard: the raw string, its rebuilt form, the parse
 * error flag and message, the database type and each editable part. It also lists the server's
 * databases and tests a connection.
 */
using System.Collections.Generic;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Models
{
    public interface IConnectionStringWizardModel
    {
        string ConnectionString { get; set; }
        string BuilderConnectionString { get; }
        bool IsErrorParsConnectionString { get; }
        string ErrorMessage { get; }
        DatabaseType DatabaseType { get; set; }
        string ServerName { get; set; }
        AuthorizationTypeEnum AuthorizationType { get; set; }
        uint Port { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        string DatabaseName { get; set; }

        IList<string> GetDatabasesNamesList();

        /// <exception cref="Db.ConnectionStringWizardDatabaseException">The connection failed.</exception>
        void TestConnection();
    }
}
