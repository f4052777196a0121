/*
 * Moves values between the connection string wizard form and its model. The view raises
 * UpdateModel and UpdateModelDatabaseType to push its field values into the model. It raises
 * UpdateView to pull the values back and refresh which panels and buttons apply. OpenDatabasesList
 * and TestConnection reach the model only when the connection string parses, and their bool result
 * tells the view whether they ran. Handlers are attached in the constructor and removed in
 * Dispose.
 */
using System;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard;
using Galvelin.Common.Services.ConnectionStringWizard.Models;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Presenters
{
    internal class ConnectionStringWizardPresenter : IDisposable
    {
        private readonly IConnectionStringWizardView _view;
        private readonly IConnectionStringWizardModel _model;

        public ConnectionStringWizardPresenter(IConnectionStringWizardView view, IConnectionStringWizardModel model)
        {
            _view = view;
            _model = model;

            _view.OpenDatabasesList += OnOpenDatabasesListHandler;
            _view.TestConnection += OnTestConnectionHandler;
            _view.UpdateModelDatabaseType += OnUpdateModelDatabaseTypeHandler;
            _view.UpdateModel += OnUpdateModelHandler;
            _view.UpdateView += OnUpdateViewHandler;
        }

        public void Dispose()
        {
            _view.OpenDatabasesList -= OnOpenDatabasesListHandler;
            _view.TestConnection -= OnTestConnectionHandler;
            _view.UpdateModelDatabaseType -= OnUpdateModelDatabaseTypeHandler;
            _view.UpdateModel -= OnUpdateModelHandler;
            _view.UpdateView -= OnUpdateViewHandler;
        }

        #region Event handlers

        /// <summary>
        /// Returns false without querying the model when the connection string has a parse error;
        /// otherwise it fills the database list and returns true.
        /// </summary>
        private bool OnOpenDatabasesListHandler()
        {
            if (_model.IsErrorParsConnectionString)
                return false;

            _view.DatabasesListDataSource = _model.GetDatabasesNamesList();

            return true;
        }

        /// <summary>
        /// Uses the same guard as the database list: a parse error returns false and no test is
        /// run.
        /// </summary>
        private bool OnTestConnectionHandler()
        {
            if (_model.IsErrorParsConnectionString)
                return false;

            _model.TestConnection();
            return true;
        }

        private void OnUpdateModelDatabaseTypeHandler()
        {
            _model.DatabaseType = _view.DatabaseType;
        }

        /// <summary>
        /// The database type is not copied here; it goes through its own event and
        /// OnUpdateModelDatabaseTypeHandler.
        /// </summary>
        private void OnUpdateModelHandler()
        {
            _model.ServerName = _view.ServerName;
            _model.AuthorizationType = _view.AuthorizationType;
            _model.Port = _view.Port;
            _model.Login = _view.Login;
            _model.Password = _view.Password;
            _model.DatabaseName = _view.DatabaseName;
        }

        /// <summary>
        /// Field values are copied first so that the authorization switch below can blank Login and
        /// Password afterwards; reversing the order would bring the model's values back into the
        /// view.
        /// </summary>
        private void OnUpdateViewHandler()
        {
            _view.DatabaseType = _model.DatabaseType;
            _view.ServerName = _model.ServerName;
            _view.AuthorizationType = _model.AuthorizationType;
            _view.Port = _model.Port;
            _view.Login = _model.Login;
            _view.Password = _model.Password;
            _view.DatabaseName = _model.DatabaseName;

            // MSSQL shows the authorization and database panels, Oracle hides all three, and MySQL
            // shows the port and database panels; any other type leaves the panels as they were.
            switch (_model.DatabaseType)
            {
                case DatabaseType.MSSQL:
                    _view.PanelAuthorizationVisible = true;
                    _view.PanelPortVisible = false;
                    _view.PanelDatabaseVisible = true;
                    break;

                case DatabaseType.OracleServer:
                    _view.PanelAuthorizationVisible = false;
                    _view.PanelPortVisible = false;
                    _view.PanelDatabaseVisible = false;
                    break;

                case DatabaseType.MySqlServer:
                    _view.PanelAuthorizationVisible = false;
                    _view.PanelPortVisible = true;
                    _view.PanelDatabaseVisible = true;
                    break;
            }

            switch (_model.AuthorizationType)
            {
                case AuthorizationTypeEnum.Database:
                    _view.PanelLogPasEnabled = true;
                    break;

                // Windows authorization disables the login panel and empties the view's login and
                // password; the model keeps its values until the next UpdateModel copies the empty
                // fields in.
                case AuthorizationTypeEnum.Windows:
                    _view.PanelLogPasEnabled = false;
                    _view.Login = string.Empty;
                    _view.Password = string.Empty;
                    break;
            }

	        // A parse error shows the invalid label and disables both Test Connection and OK.
	        _view.LabelConnectionStringIsNotValidVisible = _model.IsErrorParsConnectionString;
	        _view.ButtonTestConnectionEnabled = !_model.IsErrorParsConnectionString;
	        _view.ButtonOkEnabled = !_model.IsErrorParsConnectionString;
        }

        #endregion
    }
}
