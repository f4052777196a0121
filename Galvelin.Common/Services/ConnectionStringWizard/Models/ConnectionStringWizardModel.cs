/*
 * Holds the wizard's state for one connection: the selected database type, the builder for that
 * type, and the two factories. Every connection property reads and writes through the current
 * builder, so the ConnectionString text and the individual fields stay in step. Changing
 * DatabaseType fetches the builder for the new type, which may be a fresh, empty one. Database
 * listing and connection tests go to a connector fetched for the current type on each call, which
 * receives this model's ConnectionString.
 */
using System.Collections.Generic;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders;
using Galvelin.Common.Services.ConnectionStringWizard.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.Models
{
    public class ConnectionStringWizardModel : IConnectionStringWizardModel
    {
        private readonly IDatabaseFactory _databaseFactory;
        private readonly IConnectionStringBuilderFactory _connectionStringBuilderFactory;
        private DatabaseType _databaseType;

        public string ConnectionString
        {
            // Returns the raw text after a failed parse and the builder's rebuilt string
            // otherwise; tests and listings send whatever this returns.
            get => _builder.ConnectionString;
            set => _builder.ConnectionString = value;
        }

        public string BuilderConnectionString => _builder.BuilderConnectionString;
        public bool IsErrorParsConnectionString => _builder.IsErrorParseConnectionString;
        public string ErrorMessage => _builder.ErrorMessage;

        public DatabaseType DatabaseType
        {
            get => _databaseType;
            set
            {
                _databaseType = value;
                // The builder factory keeps a single builder, so switching to another type and
                // back yields a new builder, and the fields entered earlier are gone.
                _builder = _connectionStringBuilderFactory.GetConnectionStringBuilder(value);
            }
        }

        public string ServerName
        {
            get => _builder.ServerName;
            set => _builder.ServerName = value;
        }

        public AuthorizationTypeEnum AuthorizationType
        {
            get => _builder.AuthorizationType;
            set => _builder.AuthorizationType = value;
        }

        public uint Port
        {
            get => _builder.Port;
            set => _builder.Port = value;
        }

        public string Login
        {
            get => _builder.Login;
            set => _builder.Login = value;
        }

        public string Password
        {
            get => _builder.Password;
            set => _builder.Password = value;
        }

        public string DatabaseName
        {
            get => _builder.DatabaseName;
            set
            {
                if (value != null)
                {
                    _builder.DatabaseName = value;
                }
            }
        }

        /// <summary>
        /// Starts as a SQL Server builder, but the constructor replaces it through the factory
        /// before anything reads it.
        /// </summary>
        private IConnectionStringBuilder _builder = new ConnectionStringBuilderMsSql();

        public ConnectionStringWizardModel(IDatabaseFactory databaseFactory, IConnectionStringBuilderFactory connectionStringBuilderFactory, DatabaseType databaseType = DatabaseType.SqlServer, string connectionString = null)
        {
            _databaseFactory = databaseFactory;
            _connectionStringBuilderFactory = connectionStringBuilderFactory;
            DatabaseType = databaseType;
            _builder = _connectionStringBuilderFactory.GetConnectionStringBuilder(databaseType);
            
            // A null or empty string leaves the builder's defaults. Any other string is parsed,
            // and a parse error shows up in IsErrorParsConnectionString rather than being thrown.
            if (!string.IsNullOrEmpty(connectionString))
            {
                ConnectionString = connectionString;
            }
        }

        public IList<string> GetDatabasesNamesList()
        {
            // The null-conditional covers a factory that returns no connector; the Oracle
            // connector returns a null list as well.
            return _databaseFactory.GetDbConnector(_databaseType)?.GetDatabasesNamesList(ConnectionString);
        }

        public void TestConnection()
        {
            _databaseFactory.GetDbConnector(_databaseType).TestConnection(ConnectionString);
        }
    }
}
