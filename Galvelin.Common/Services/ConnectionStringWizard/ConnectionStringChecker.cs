/*
 * Wraps a ConnectionStringWizardModel for one database type, built with new factories, so callers
 * can set a connection string, see whether it parsed, and test it. TestConnection turns the
 * outcome into a boolean. Connection failures already wrapped by the connectors return false
 * quietly, and any other exception is logged before returning false.
 */
using System;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders;
using Galvelin.Common.Services.ConnectionStringWizard.Db;
using Galvelin.Common.Services.ConnectionStringWizard.Models;

namespace Galvelin.Common.Services.ConnectionStringWizard
{
    public class ConnectionStringChecker
    {
        public string ConnectionString
        {
            get => _model.ConnectionString;
            set => _model.ConnectionString = value;
        }

        /// <summary>
        /// Reflects the builder's state after the most recent ConnectionString assignment.
        /// </summary>
        public bool IsErrorParsConnectionString => _model.IsErrorParsConnectionString;
        public string ErrorMessage => _model.ErrorMessage;

        private readonly IConnectionStringWizardModel _model;

        public ConnectionStringChecker(DatabaseType databaseType)
        {
            _model = new ConnectionStringWizardModel(new DatabaseFactory(), new ConnectionStringBuilderFactory(), databaseType);
        }

        public bool TestConnection()
        {
            try
            {
                _model.TestConnection();
                return true;
            }
            catch (ConnectionStringWizardDatabaseException)
            {
                return false;
            }
            catch (Exception e)
            {
                LoggingService.Log.Error(e);
                return false;
            }
        }
    }
}
