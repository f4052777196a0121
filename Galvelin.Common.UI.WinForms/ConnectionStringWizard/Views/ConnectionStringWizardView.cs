/*
 * Passive view of the connection string wizard. A field edit raises UpdateModel, or
 * UpdateModelDatabaseType for the database type, and then UpdateView, whose subscribers write the
 * model back through the property setters. _isUpdatingView is raised around each push, so change
 * events caused by the setters are ignored instead of looping back into the model. Listing
 * databases and testing the connection are delegated to bool events, and a
 * ConnectionStringWizardDatabaseException from either is shown as an error box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard;
using Galvelin.Common.Services.ConnectionStringWizard.Db;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard.DataSourceItems;
using Galvelin.Common.UI.WinForms.Helpers;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    /// <summary>
    /// Wizard fields. Every edit is copied into the model and the model pushed back, so the panels
    /// follow the database type and the connection string state; edits made by the push itself
    /// raise nothing.
    /// </summary>
    internal partial class ConnectionStringWizardView : UserControl, IConnectionStringWizardView
    {
        /// <summary>
        /// True while UpdateView runs or the database list is refilled. The change handlers return
        /// early while it is set, so a setter-driven event cannot call UpdateModel with half-pushed
        /// values.
        /// </summary>
        private bool _isUpdatingView;

        public ConnectionStringWizardView()
        {
            InitializeComponent();

            // Each item pairs a display name with an enum value. The DatabaseType setter looks
            // items up by value, so a type without an item here clears the selection.
            cmbDatabaseType.Items.AddRange(new object[]
            {
                new DatabaseTypeItem {Name = "SQL Server", Type = DatabaseType.SqlServer},
                new DatabaseTypeItem {Name = "Oracle", Type = DatabaseType.OracleServer},
                new DatabaseTypeItem {Name = "MySQL", Type = DatabaseType.MySqlServer}
            });
            cmbAuthorization.Items.AddRange(new object[]
            {
                new AuthorizationTypeItem {Name = "Windows Authentication", Type = AuthorizationTypeEnum.WindowsAuthorization},
                new AuthorizationTypeItem {Name = "SQL Server Authentication", Type = AuthorizationTypeEnum.SqlServerAuthorization}
            });
        }

        #region IConnectionStringWizardView Members

        public event UpdateVoidHandler UpdateModelDatabaseType;
        public event UpdateVoidHandler UpdateView;
        public event UpdateVoidHandler UpdateModel;
        public event UpdateBoolHandler OpenDatabasesList;
        public event UpdateBoolHandler TestConnection;

        public DatabaseType DatabaseType
        {
            // With nothing selected this reads as default(DatabaseType), the enum's zero value.
            get => (cmbDatabaseType.SelectedItem as DatabaseTypeItem)?.Type ?? default(DatabaseType);
            set => cmbDatabaseType.SelectedItem = cmbDatabaseType.Items.Cast<DatabaseTypeItem>().FirstOrDefault(x => x.Type == value);
        }

        public string ServerName
        {
            get => txtServerName.Text;
            set => SetText(txtServerName, value);
        }

        public AuthorizationTypeEnum AuthorizationType
        {
            // Unlike DatabaseType, an empty selection here reads as SQL Server authentication.
            get => (cmbAuthorization.SelectedItem as AuthorizationTypeItem)?.Type ?? AuthorizationTypeEnum.SqlServerAuthorization;
            set => cmbAuthorization.SelectedItem = cmbAuthorization.Items.Cast<AuthorizationTypeItem>().FirstOrDefault(x => x.Type == value);
        }

        public uint Port
        {
            get => (uint) numPort.Value;
            // Values above Maximum are clamped instead of making the spinner throw; with a Maximum
            // of 65535, 70000 becomes 65535.
            set => numPort.Value = Math.Min(value, (uint) numPort.Maximum);
        }

        public string Login
        {
            get => txtLogin.Text;
            set => SetText(txtLogin, value);
        }

        public string Password
        {
            get => txtPassword.Text;
            set => SetText(txtPassword, value);
        }

        public IList<string> DatabasesListDataSource
        {
            set
            {
                // Refilling the list must not lose the name already typed.
                var databaseName = cmbDatabase.Text;
                // This silences any change events from Items.Clear, the refill and the text
                // restore, so a refill is not reported as a user edit.
                _isUpdatingView = true;
                try
                {
                    cmbDatabase.Items.Clear();
                    if (value != null)
                        cmbDatabase.Items.AddRange(value.Cast<object>().ToArray());
                    cmbDatabase.Text = databaseName;
                }
                finally
                {
                    // The reset sits in finally, because a flag left set by a throwing refill
                    // would make every later edit be ignored.
                    _isUpdatingView = false;
                }
            }
        }

        public string DatabaseName
        {
            get => cmbDatabase.Text;
            set => SetText(cmbDatabase, value);
        }

        public bool PanelAuthorizationVisible
        {
            set => panelAuthorization.Visible = value;
        }

        public bool PanelPortVisible
        {
            set => panelPort.Visible = value;
        }

        public bool PanelDatabaseVisible
        {
            set => panelDatabase.Visible = value;
        }

        public bool PanelLogPasEnabled
        {
            set => panelLogPas.Enabled = value;
        }

        public bool LabelConnectionStringIsNotValidVisible
        {
            set => lblConnectionStringIsNotValid.Visible = value;
        }

        public bool ButtonTestConnectionEnabled
        {
            set => btnTestConnection.Enabled = value;
        }

        public bool ButtonOkEnabled
        {
            set => btnOk.Enabled = value;
        }

        #endregion

        #region Event handlers

        private void OnLoadHandler(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            // On load the fields are filled from the model without UpdateModel, so the model is
            // read before anything is written back.
            RaiseUpdateView();
        }

        private void OnDatabaseTypeChangedHandler(object sender, EventArgs e)
        {
            if (_isUpdatingView)
                return;

            // A type change has its own model event; the refresh then brings the panels and fields
            // in line with the new type.
            UpdateModelDatabaseType?.Invoke();
            RaiseUpdateView();
        }

        private void OnFieldChangedHandler(object sender, EventArgs e)
        {
            if (_isUpdatingView)
                return;

            // The model is updated first, so the refresh shows values derived from this edit, such
            // as which panels apply.
            UpdateModel?.Invoke();
            RaiseUpdateView();
        }

        private void OnDatabaseDropDownHandler(object sender, EventArgs e)
        {
            // Only ConnectionStringWizardDatabaseException is caught; any other exception from a
            // subscriber leaves this handler.
            try
            {
                OpenDatabasesList?.Invoke();
            }
            catch (ConnectionStringWizardDatabaseException exception)
            {
                MessageDialog.ShowErrorMessage(exception.Message);
            }
        }

        private void OnTestConnectionHandler(object sender, EventArgs e)
        {
            try
            {
                // Comparing with true treats no subscriber and a false result alike: no box is
                // shown, and failure is reported only through the exception.
                if (TestConnection?.Invoke() == true)
                    MessageDialog.ShowInfoMessage("Test connection succeeded.");
            }
            catch (ConnectionStringWizardDatabaseException exception)
            {
                MessageDialog.ShowErrorMessage(exception.Message, "Test connection failed");
            }
        }

        private void OnEditConnectionStringHandler(object sender, EventArgs e)
        {
            // The editor works on the host wizard's model; the fields are refreshed afterwards.
            if (!(FindForm() is ConnectionStringWizardForm wizardForm))
                return;

            // The editor receives the combo's display text, e.g. "MySQL", not the enum value. A
            // form shown with ShowDialog is not disposed on close, hence the using.
            using (var editorForm = new ConnectionStringEditorForm(cmbDatabaseType.Text, wizardForm.Model))
            {
                editorForm.ShowDialog(this);
            }

            // UpdateModel is not raised here, so stale field values cannot overwrite what the
            // editor changed; the fields are refilled from the model instead.
            RaiseUpdateView();
        }

        #endregion

        private void RaiseUpdateView()
        {
            // The flag is cleared in finally, so a throwing subscriber cannot leave the view deaf
            // to all later edits.
            _isUpdatingView = true;
            try
            {
                UpdateView?.Invoke();
            }
            finally
            {
                _isUpdatingView = false;
            }
        }

        /// <summary>
        /// Assigns only a changed text, so the caret stays put while the user types.
        /// </summary>
        private static void SetText(Control control, string value)
        {
            // Null counts as empty. A text that already matches, e.g. "abc" pushed into "abc", is
            // not assigned, so no TextChanged is raised.
            if (control.Text != (value ?? string.Empty))
                control.Text = value;
        }
    }
}
