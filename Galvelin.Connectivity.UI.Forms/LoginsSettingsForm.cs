/*
 * Shows PostOffice logins in a DevExpress grid and acts as the view for LoginsSettingsPresenter,
 * which every constructor builds with this form and a data source: a file-backed repository model,
 * a supplied settings model, or a logins settings object. On Load the form raises OnUpdateView,
 * and UpdateViewState refills the grid from a settings object. User actions raise OnEditLogin,
 * OnDeleteLogin, OnSaveChanges or OnCancelChanges. A selected grid row is mapped back to a login
 * by looking up its post office type and name in the presenter's UpdatedLoginsSettings. The static
 * factory methods create the form, show it modally, return its DialogResult and dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Presenters;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;

using log4net.Core;

namespace Galvelin.Connectivity.UI.Forms {
    /// <summary>
    /// Settings form for managing PostOffice logins.
    /// </summary>
    /// 
    /// <seealso cref="System.Windows.Forms.Form" />
    /// <seealso cref="Galvelin.Connectivity.UI.ViewServiceLayer.Views.ILoginsSettingsView" />
    ///
    public class LoginsSettingsForm : Form, ILoginsSettingsView {
        /// <summary>
        /// Set once per constructor; its UpdatedLoginsSettings is the object GetUpdatedData returns
        /// and GetSelectedLogin searches, so both see the same logins.
        /// </summary>
        private readonly LoginsSettingsPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginsSettingsForm"/> class.
        /// </summary>
        public LoginsSettingsForm() {
            // Runs before the presenter is built, so the grid and link labels already exist when
            // the view is handed over.
            InitializeComponent();
            // The parameterless constructor reads logins through a FileRepositoryModel wrapping
            // ConnectivitySettingsFileRepository.
            var modelRepositary = new FileRepositoryModel(new ConnectivitySettingsFileRepository());
            _presenter = new LoginsSettingsPresenter(this, modelRepositary);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginsSettingsForm"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public LoginsSettingsForm(IConnectivitySettingsModel model) {
            InitializeComponent();
            // The caller's model is passed straight to the presenter; no file repository is
            // created here.
            _presenter = new LoginsSettingsPresenter(this, model);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginsSettingsForm"/> class.
        /// </summary>
        /// <param name="loginsSettings">The logins settings.</param>
        public LoginsSettingsForm(IPostOfficeLoginsSettings loginsSettings) {
            InitializeComponent();
            // The logins settings object goes to the presenter directly, without any model around
            // it.
            _presenter = new LoginsSettingsPresenter(this, loginsSettings);
        }

        #region Implementation of IViewBase

        /// <summary>
        /// Updates the state of the view.
        /// </summary>
        /// <param name="data">The data.</param>
        public void UpdateViewState(IPostOfficeLoginsSettings data) {
            // Update current logins.
            "Get list of supported PostOffice types.".ToLog(Level.Debug);
            // Only logins of these types are shown; logins of other types stay in the data but are
            // hidden from the grid.
            var supportedTypes = ViewHelper.GetListOfPostOfficeTypes();
            // A set gives a constant-time membership test for each login in the filter below.
            var supportedSet = new HashSet<PostOfficeEnvironmentTypeEnum>(supportedTypes);

            "Logins list filtered by supported PostOffice types".ToLog(Level.Debug);
            // If data or its Logins is null, dataSource stays null and the grid is cleared. A null
            // Licenses becomes an empty string, and ["A","B"] becomes "A, B". The LoginName and
            // PostOfficeType property names must match the column FieldNames and the cell names
            // read in GetSelectedLogin.
            var dataSource = data?.Logins?.Where(x => supportedSet.Contains(x.PostOfficeType)).Select(x => new {
                LoginName = x.Name,
                Licenses = string.Join(", ", (x.Licenses ?? Array.Empty<string>())),
                PostOfficeType = x.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()
            }).ToList();

            // Each call replaces the whole data source, so the grid shows only the latest
            // snapshot.
            grdLogins.DataSource        = dataSource;
            // A lifted comparison with null is false, so Edit and Delete are disabled for both a
            // null and an empty list; Add new login is never disabled.
            lblEditLogin.Enabled        = dataSource?.Count > 0;
            lblDeleteLogin.Enabled      = dataSource?.Count > 0;
        }

        /// <summary>
        /// Gets the updated data.
        /// </summary>
        /// <returns></returns>
        public IPostOfficeLoginsSettings GetUpdatedData() {
            // Returns the presenter's current settings object, the same one the grid selection is
            // resolved against.
            return _presenter.UpdatedLoginsSettings;
        }

        #endregion

        #region Implementation of ILoginsSettingsView

        /// <summary>
        /// Occurs when [on update view].
        /// </summary>
        public event Action OnUpdateView;

        /// <summary>
        /// Occurs when [on cancel changes].
        /// </summary>
        public event Action OnCancelChanges;

        /// <summary>
        /// Occurs when [on save changes].
        /// </summary>
        public event Action OnSaveChanges;

        /// <summary>
        /// Occurs when [on edit login].
        /// </summary>
        public event Action<PostOfficeLogin, PostOfficeLogin> OnEditLogin;

        /// <summary>
        /// Occurs when [on delete login].
        /// </summary>
        public event Action<PostOfficeLogin> OnDeleteLogin;

        #endregion

        #region UserControl events

        /// <summary>
        /// Handles the Load event of the LoginsSettingsForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>

        private void LoginsSettingsForm_Load(object sender, EventArgs e) {
            // The grid is filled only in response to this event, not in the constructor, so the
            // form is empty until a subscriber reacts.
            OnUpdateView?.Invoke();
        }

        /// <summary>
        /// Handles the Click event of the BtnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>

        private void BtnSave_Click(object sender, EventArgs e) {
            // The save event is raised before closing, so subscribers still see the form's state;
            // OK then becomes the result of ShowDialog in the factory methods.
            OnSaveChanges?.Invoke();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the BtnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>

        private void BtnCancel_Click(object sender, EventArgs e) {

            // Cancel savings result.
            if (MessageDialog.ShowQuestionMessage("Close without savings?", "Confirmation") == DialogResult.No) {
                // Answering No keeps the form open and raises no event; any other answer continues
                // to cancel.
                return;
            }

            // Subscribers are told to drop changes before the form closes with a Cancel result.
            OnCancelChanges?.Invoke();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the LinkClicked event of the LblDeleteLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>

        private void LblDeleteLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Without a focused row nothing is deleted and no confirmation is shown.
            var login               = GetSelectedLogin();
            if (login == null) {
                return;
            }

            // Confirmation on deleting login.
            var deleteConfirmation  = MessageDialog.ShowQuestionMessage($"Are you sure you want to delete login '{login.Name}'?", 
                "Confirmation");

            // Any answer other than No counts as confirmation.
            if (deleteConfirmation != DialogResult.No) { 
                OnDeleteLogin?.Invoke(login);
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the LblEditLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>

        private void LblEditLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // With no focused row this is null, and the editor then opens in the same way as for
            // Add new login.
            var login = GetSelectedLogin();
            // The edit form is modal, so this handler returns only after it closes.
            ShowEditForm(login);
        }

        /// <summary>
        /// Handles the LinkClicked event of the LblAddNewLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>

        private void LblAddNewLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // A null login asks EditLoginForm to create a new login rather than change one.
            ShowEditForm();
        }

        /// <summary>
        /// Handles the DoubleClick event of the GrdLoginsView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>

        private void GrdLoginsView_DoubleClick(object sender, EventArgs e) {
            // Reuses the edit path; the handler never reads its event arguments, so passing null
            // is harmless.
            LblEditLogin_LinkClicked(sender, null);
        }

        /// <summary>
        /// Handles the ShowFilterPopupCheckedListBox event of the GrdLoginsView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FilterPopupCheckedListBoxEventArgs"/> instance containing the event data.</param>

        private void GrdLoginsView_ShowFilterPopupCheckedListBox(object sender, FilterPopupCheckedListBoxEventArgs e) {
        }

        /// <summary>
        /// Handles the KeyPress event of the GrdLogins control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyPressEventArgs"/> instance containing the event data.</param>
        private void GrdLogins_KeyPress(object sender, KeyPressEventArgs e) {
            // Enter key pressed.
            if (e.KeyChar == 13) {
                // Character 13 is the carriage return produced by the Enter key.
                LblEditLogin_LinkClicked(sender, null);
            }
        }

        #endregion

        #region Private logic

        /// <summary>
        /// Show edit form for deleting or creating new login.
        /// </summary>
        /// <param name="login">The login.</param>
        private void ShowEditForm(PostOfficeLogin login = null) {
            // The using block disposes the editor as soon as its modal dialog returns.
            using (var frm = new EditLoginForm(login)) {
                // The editor reports the original and updated login through this callback, which
                // forwards both unchanged to OnEditLogin subscribers.
                frm.SetSavingCallback((toEdit, updatedLogin) => {
                    OnEditLogin?.Invoke(toEdit, updatedLogin);
                });

                // Blocks until the editor closes; the saving callback can fire while the dialog is
                // open.
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the selected login.
        /// </summary>
        /// <returns></returns>
        private PostOfficeLogin GetSelectedLogin() {
            // Only a GridView exposes a focused row handle, so any other main view yields no
            // selection.
            if (!(grdLogins.MainView is GridView gridView)) {
                return null;
            }

            // DevExpress uses int.MinValue as its invalid row handle, meaning no row has focus.
            if (gridView.FocusedRowHandle == int.MinValue) {
                "No single row was selected in a data grid view!".ToLog(Level.Info);
                return null;
            }

            // These are the display strings built in UpdateViewState, read back by the anonymous
            // type's property names.
            var loginName   = gridView.GetRowCellValue(gridView.FocusedRowHandle, "LoginName") as string;
            var postOffice  = gridView.GetRowCellValue(gridView.FocusedRowHandle, "PostOfficeType") as string;
            // The display string is turned back into the enum, the inverse of
            // ToPostOfficeEnvironmentTypeAsString, and the login is found by type and name, so
            // both must round-trip for the lookup to succeed.
            return _presenter.UpdatedLoginsSettings.Find(postOffice.ToPostOfficeEnvironmentType(), loginName);
        }

        #endregion

        #region Factory

        /// <summary>
        /// Shows the logins from file repository.
        /// </summary>
        /// <returns></returns>
        public static DialogResult ShowLoginsFromFileRepository() {
            // The result is OK after Save, or Cancel after a confirmed cancel; the form is
            // disposed when ShowDialog returns.
            using (var frm = new LoginsSettingsForm()) {
                return frm.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the logins settings from model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public static DialogResult ShowLoginsSettingsFromModel(IConnectivitySettingsModel model) {
            // Same modal pattern, with the caller's model as the data source.
            using (var frm = new LoginsSettingsForm(model)) {
                return frm.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the provided logins settings.
        /// </summary>
        /// <param name="loginsSettings">The logins settings.</param>
        /// <returns></returns>
        public static DialogResult ShowProvidedLoginsSettings(IPostOfficeLoginsSettings loginsSettings) {
            // Same modal pattern, with the caller's logins settings edited directly.
            using (var frm = new LoginsSettingsForm(loginsSettings)) {
                return frm.ShowDialog();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer's component container is released here; the controls are disposed
            // by the base Form.
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginsSettingsForm));
            this.pnlMainButtons = new System.Windows.Forms.Panel();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lytLogins = new System.Windows.Forms.TableLayoutPanel();
            this.pnlLoginActions = new System.Windows.Forms.Panel();
            this.lblDeleteLogin = new System.Windows.Forms.LinkLabel();
            this.lblAddNewLogin = new System.Windows.Forms.LinkLabel();
            this.lblEditLogin = new System.Windows.Forms.LinkLabel();
            this.grdLogins = new DevExpress.XtraGrid.GridControl();
            this.grdLoginsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLogin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLicences = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPostOfficeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlMainButtons.SuspendLayout();
            this.lytLogins.SuspendLayout();
            this.pnlLoginActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLogins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLoginsView)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMainButtons
            // 
            this.pnlMainButtons.Controls.Add(this.btnSave);
            this.pnlMainButtons.Controls.Add(this.btnClose);
            this.pnlMainButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlMainButtons.Location = new System.Drawing.Point(629, 0);
            this.pnlMainButtons.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pnlMainButtons.Name = "pnlMainButtons";
            this.pnlMainButtons.Size = new System.Drawing.Size(92, 337);
            this.pnlMainButtons.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(2, 18);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(2, 46);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // lytLogins
            // 
            this.lytLogins.ColumnCount = 1;
            this.lytLogins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lytLogins.Controls.Add(this.pnlLoginActions, 0, 1);
            this.lytLogins.Controls.Add(this.grdLogins, 0, 0);
            this.lytLogins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytLogins.Location = new System.Drawing.Point(0, 0);
            this.lytLogins.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lytLogins.Name = "lytLogins";
            this.lytLogins.Padding = new System.Windows.Forms.Padding(16, 18, 16, 0);
            this.lytLogins.RowCount = 2;
            this.lytLogins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.lytLogins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.lytLogins.Size = new System.Drawing.Size(629, 337);
            this.lytLogins.TabIndex = 1;
            // 
            // pnlLoginActions
            // 
            this.pnlLoginActions.Controls.Add(this.lblDeleteLogin);
            this.pnlLoginActions.Controls.Add(this.lblAddNewLogin);
            this.pnlLoginActions.Controls.Add(this.lblEditLogin);
            this.pnlLoginActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoginActions.Location = new System.Drawing.Point(16, 289);
            this.pnlLoginActions.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLoginActions.Name = "pnlLoginActions";
            this.pnlLoginActions.Padding = new System.Windows.Forms.Padding(0, 13, 0, 18);
            this.pnlLoginActions.Size = new System.Drawing.Size(597, 48);
            this.pnlLoginActions.TabIndex = 6;
            // 
            // lblDeleteLogin
            // 
            this.lblDeleteLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDeleteLogin.AutoSize = true;
            this.lblDeleteLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblDeleteLogin.Location = new System.Drawing.Point(524, 13);
            this.lblDeleteLogin.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblDeleteLogin.Name = "lblDeleteLogin";
            this.lblDeleteLogin.Size = new System.Drawing.Size(73, 15);
            this.lblDeleteLogin.TabIndex = 4;
            this.lblDeleteLogin.TabStop = true;
            this.lblDeleteLogin.Text = "Delete login";
            this.lblDeleteLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblDeleteLogin_LinkClicked);
            // 
            // lblAddNewLogin
            // 
            this.lblAddNewLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAddNewLogin.AutoSize = true;
            this.lblAddNewLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblAddNewLogin.Location = new System.Drawing.Point(427, 13);
            this.lblAddNewLogin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAddNewLogin.Name = "lblAddNewLogin";
            this.lblAddNewLogin.Size = new System.Drawing.Size(84, 15);
            this.lblAddNewLogin.TabIndex = 3;
            this.lblAddNewLogin.TabStop = true;
            this.lblAddNewLogin.Text = "Add new login";
            this.lblAddNewLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblAddNewLogin_LinkClicked);
            // 
            // lblEditLogin
            // 
            this.lblEditLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblEditLogin.AutoSize = true;
            this.lblEditLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblEditLogin.Location = new System.Drawing.Point(0, 13);
            this.lblEditLogin.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.lblEditLogin.Name = "lblEditLogin";
            this.lblEditLogin.Size = new System.Drawing.Size(58, 15);
            this.lblEditLogin.TabIndex = 2;
            this.lblEditLogin.TabStop = true;
            this.lblEditLogin.Text = "Edit login";
            this.lblEditLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblEditLogin_LinkClicked);
            // 
            // grdLogins
            // 
            this.grdLogins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLogins.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grdLogins.Location = new System.Drawing.Point(16, 18);
            this.grdLogins.MainView = this.grdLoginsView;
            this.grdLogins.Margin = new System.Windows.Forms.Padding(0);
            this.grdLogins.Name = "grdLogins";
            this.grdLogins.Size = new System.Drawing.Size(597, 271);
            this.grdLogins.TabIndex = 1;
            this.grdLogins.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdLoginsView});
            this.grdLogins.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdLogins_KeyPress);
            // 
            // grdLoginsView
            // 
            this.grdLoginsView.ActiveFilterEnabled = false;
            this.grdLoginsView.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdLoginsView.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.grdLoginsView.Appearance.FilterCloseButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdLoginsView.Appearance.FilterCloseButton.Options.UseFont = true;
            this.grdLoginsView.Appearance.FilterPanel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdLoginsView.Appearance.FilterPanel.Options.UseFont = true;
            this.grdLoginsView.Appearance.FixedLine.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdLoginsView.Appearance.FixedLine.Options.UseFont = true;
            this.grdLoginsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLogin,
            this.gcLicences,
            this.gcPostOfficeType});
            this.grdLoginsView.DetailHeight = 355;
            this.grdLoginsView.FixedLineWidth = 1;
            this.grdLoginsView.GridControl = this.grdLogins;
            this.grdLoginsView.Name = "grdLoginsView";
            this.grdLoginsView.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.grdLoginsView.OptionsBehavior.Editable = false;
            this.grdLoginsView.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.grdLoginsView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.grdLoginsView.OptionsFilter.AllowFilterEditor = false;
            this.grdLoginsView.OptionsFilter.AllowMRUFilterList = false;
            this.grdLoginsView.OptionsFilter.ColumnFilterPopupMode = DevExpress.XtraGrid.Columns.ColumnFilterPopupMode.CheckedList;
            this.grdLoginsView.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.grdLoginsView.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdLoginsView.OptionsMenu.ShowAutoFilterRowItem = false;
            this.grdLoginsView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grdLoginsView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grdLoginsView.OptionsNavigation.UseTabKey = false;
            this.grdLoginsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdLoginsView.OptionsSelection.MultiSelect = true;
            this.grdLoginsView.OptionsSelection.UseIndicatorForSelection = false;
            this.grdLoginsView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.ColumnFilterPopup;
            this.grdLoginsView.OptionsView.ShowGroupPanel = false;
            this.grdLoginsView.ShowFilterPopupCheckedListBox += new DevExpress.XtraGrid.Views.Grid.FilterPopupCheckedListBoxEventHandler(this.GrdLoginsView_ShowFilterPopupCheckedListBox);
            this.grdLoginsView.DoubleClick += new System.EventHandler(this.GrdLoginsView_DoubleClick);
            // 
            // gcLogin
            // 
            this.gcLogin.AppearanceHeader.Options.UseTextOptions = true;
            this.gcLogin.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcLogin.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcLogin.Caption = "Login";
            this.gcLogin.FieldName = "LoginName";
            this.gcLogin.MinWidth = 19;
            this.gcLogin.Name = "gcLogin";
            this.gcLogin.OptionsColumn.AllowEdit = false;
            this.gcLogin.OptionsColumn.AllowMove = false;
            this.gcLogin.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.gcLogin.Visible = true;
            this.gcLogin.VisibleIndex = 0;
            this.gcLogin.Width = 160;
            // 
            // gcLicences
            // 
            this.gcLicences.AppearanceHeader.Options.UseTextOptions = true;
            this.gcLicences.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcLicences.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcLicences.Caption = "Licenses";
            this.gcLicences.FieldName = "Licenses";
            this.gcLicences.MinWidth = 19;
            this.gcLicences.Name = "gcLicences";
            this.gcLicences.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.gcLicences.Visible = true;
            this.gcLicences.VisibleIndex = 1;
            this.gcLicences.Width = 209;
            // 
            // gcPostOfficeType
            // 
            this.gcPostOfficeType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcPostOfficeType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcPostOfficeType.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcPostOfficeType.Caption = "Post Office";
            this.gcPostOfficeType.FieldName = "PostOfficeType";
            this.gcPostOfficeType.MinWidth = 19;
            this.gcPostOfficeType.Name = "gcPostOfficeType";
            this.gcPostOfficeType.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.gcPostOfficeType.Visible = true;
            this.gcPostOfficeType.VisibleIndex = 2;
            this.gcPostOfficeType.Width = 210;
            // 
            // LoginsSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            // Setting CancelButton gives btnClose DialogResult.Cancel, which under Mono closes the
            // form before the handler asks; the handler closes it once the user confirms.
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ClientSize = new System.Drawing.Size(721, 337);
            this.Controls.Add(this.lytLogins);
            this.Controls.Add(this.pnlMainButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginsSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Post Office Login";
            this.Load += new System.EventHandler(this.LoginsSettingsForm_Load);
            this.pnlMainButtons.ResumeLayout(false);
            this.lytLogins.ResumeLayout(false);
            this.pnlLoginActions.ResumeLayout(false);
            this.pnlLoginActions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLogins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLoginsView)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlMainButtons;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.TableLayoutPanel lytLogins;
        private DevExpress.XtraGrid.Views.Grid.GridView grdLoginsView;
        private DevExpress.XtraGrid.Columns.GridColumn gcLogin;
        private DevExpress.XtraGrid.Columns.GridColumn gcLicences;
        private DevExpress.XtraGrid.Columns.GridColumn gcPostOfficeType;
        private System.Windows.Forms.LinkLabel lblAddNewLogin;
        private System.Windows.Forms.LinkLabel lblEditLogin;
        private System.Windows.Forms.Panel pnlLoginActions;
        private System.Windows.Forms.LinkLabel lblDeleteLogin;
        /// <summary>
        /// Its MainView is grdLoginsView, the GridView that GetSelectedLogin casts to when reading
        /// the focused row.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdLogins;

        #endregion

    }
}
