/*
 * Wizard form contract. The view raises three void events to sync with the model and two bool
 * events whose result reports whether an action ran. It exposes the connection fields that the
 * presenter reads and writes, a write-only database list, and write-only flags for panel
 * visibility and button state.
 */
using System.Collections.Generic;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    internal interface IConnectionStringWizardView
    {
        event UpdateVoidHandler UpdateModelDatabaseType;

        event UpdateVoidHandler UpdateView;

        event UpdateVoidHandler UpdateModel;

        event UpdateBoolHandler OpenDatabasesList;

        event UpdateBoolHandler TestConnection;

        DatabaseType DatabaseType { get; set; }

        string ServerName { get; set; }

        AuthorizationTypeEnum AuthorizationType { get; set; }

        uint Port { get; set; }

        string Login { get; set; }

        string Password { get; set; }

        IList<string> DatabasesListDataSource { set; }

        string DatabaseName { get; set; }

        bool PanelAuthorizationVisible { set; }

        bool PanelPortVisible { set; }

        bool PanelDatabaseVisible { set; }

        bool PanelLogPasEnabled { set; }

        bool LabelConnectionStringIsNotValidVisible { set; }

        bool ButtonTestConnectionEnabled { set; }

        bool ButtonOkEnabled { set; }
    }
}
