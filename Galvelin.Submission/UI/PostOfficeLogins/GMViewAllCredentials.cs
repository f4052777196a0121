/*
 * Shows the stored post office logins for the current edition in a grid and lets the user add,
 * edit or delete them through a GMViewLogin dialog. Load re-reads the repository and fills the
 * grid. Each change goes to the shared LoginsSettings and is followed by PopulateGrid. Grid rows
 * carry only text, so the selected row is matched back to its login by name and environment text.
 * Save persists only when at least one login exists. Every event handler logs an exception and
 * shows it instead of letting it escape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms.Enums;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.UI.PostOfficeLogins
{
    /// <summary>
    /// Dialog listing the stored post office logins. Add, edit and delete change the shared
    /// in-memory settings at once, and only Save writes them to the repository.
    /// </summary>
    public class GMViewAllCredentials : Form
    {
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.DataGridView gridPostOfficeCredentials;
        private System.Windows.Forms.LinkLabel linkAddCredential;
        private System.Windows.Forms.LinkLabel linkEdit;
        private System.Windows.Forms.LinkLabel linkDelete;
        /// <summary>
        /// GetSelectedLogin reads the login name from this column by its index.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogin;
        /// <summary>
        /// Holds the licenses joined into one string; it plays no part in finding the selected
        /// login.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHaadLicenses;
        /// <summary>
        /// Its cell text is read back by GetSelectedLogin as the environment key; on load its
        /// header is renamed for the Saudi edition.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colPostOfficeEnvironment;

        /// <summary>
        /// If InitializeComponent throws, the error is logged and shown and construction still
        /// completes, leaving the form partly built.
        /// </summary>
        public GMViewAllCredentials()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Common.Services.LoggingService.Log.Error(e.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(e.ToString(), "Unexpected Error Message");
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloading from the repository throws away the adds, edits and deletes made in
                // this dialog, since they were applied straight to the shared settings.
                GlobalSettings.ConnectivitySettingsRepository.ReadFromRepository();

                // The button's DialogResult is Cancel and the form uses it as CancelButton, so
                // Escape runs this handler too, and a modal dialog closes even when the reload
                // throws.
                Close();
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // This counts every stored login, including those the grid hides for the current
                // edition, so one login of the other kind is enough to pass.
                if (GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Logins.IsNullOrEmpty())
                {

                    // The message names the server through PostOfficeEnvironment.ServerName.
                    MessageDialog.ShowErrorMessage(
                        string.Format("Please enter {0} login before saving.", PostOfficeEnvironment.ServerName),
                        "Error");
                    return;
                }

                // Saves the whole settings object, including logins that the edition filter keeps
                // out of the grid.
                GlobalSettings.ConnectivitySettingsRepository.SaveToRepository();

                // Setting DialogResult closes the modal dialog. The early return above leaves it
                // open so the user can add a login.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }
        private void GMViewAllCredentials_Load(object sender, EventArgs e)
        {
            try
            {
                // The same flag drives the environment filter in PopulateGrid, so title, header
                // and rows always match one edition.
                if (GlobalSettings.IsKsaVersion)
                {
                    Text = "Login to ABM";
                    colPostOfficeEnvironment.HeaderText = "ABM Server";
                }

                // Reading before filling the grid makes it show the stored state rather than
                // changes left from an earlier cancelled session.
                GlobalSettings.ConnectivitySettingsRepository.ReadFromRepository();

                // Filling happens after the read so the rows come from the settings just loaded.
                PopulateGrid();
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Rebuilds every row from the shared settings and is called after each add, edit and
        /// delete rather than patching single rows.
        /// </summary>
        private void PopulateGrid()
        {
            // Clearing drops the current selection, which raises SelectionChanged and re-evaluates
            // the Edit and Delete links.
            gridPostOfficeCredentials.Rows.Clear();

            // The Saudi edition lists only Saudi environments and the other edition lists only the
            // rest. Rows are sorted by login name.
            foreach (
                var item in
                    (GlobalSettings.IsKsaVersion
                        ? GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Logins
                            .Where(x => PostOfficeEnvironment.IsKsaEnvironment(x.PostOfficeType))
                        : GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Logins
                            .Where(x => !PostOfficeEnvironment.IsKsaEnvironment(x.PostOfficeType))).OrderBy(x => x.Name)
                )
            {
                // Logins whose environment has no display text get no row, so they cannot be
                // selected, edited or deleted here.
                if (!string.IsNullOrWhiteSpace(item.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()))
                {
                    // Licenses are joined for display, so {"A1", "B2"} shows as "A1, B2".
                    gridPostOfficeCredentials.Rows.Add(new object[]
                        {
                            item.Name, string.Join(", ", item.Licenses),
                            item.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()
                        });
                }
            }

            // In Fill mode the widths follow the fill weights of 100, 200 and 150, so out of a
            // total of 450 the Licenses column gets 4/9 of the space and Post Office 1/3.
            gridPostOfficeCredentials.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// The links start disabled in InitializeComponent and are only enabled from here.
        /// </summary>
        private void gridPostOfficeCredentials_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Edit and Delete stay enabled only while the selected row still matches a stored
                // login.
                EnableLinks(GetSelectedLogin() != null);
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void EnableLinks(bool enable)
        {
            // Edit and Delete are always switched together, since both need the same selected
            // login.
            linkEdit.Enabled = linkDelete.Enabled = enable;
        }

        /// <summary>
        /// Returns null when no row is selected, the row is not filled yet, or no stored login
        /// matches it.
        /// </summary>
        private PostOfficeLogin GetSelectedLogin()
        {
            // MultiSelect is off, so at most one row can be selected and index 0 is the only
            // candidate.
            if (gridPostOfficeCredentials.SelectedRows.Count <= 0)
            {
                return null;
            }

            var selectedRow = gridPostOfficeCredentials.SelectedRows[0];
            // Under Mono a new row is selected before its cells hold values; it selects no login.
            if (selectedRow.Cells[colLogin.Index].Value == null || selectedRow.Cells[colPostOfficeEnvironment.Index].Value == null)
            {
                return null;
            }

            // The row keeps no reference to its login. The login is found again by name plus
            // environment text, so the environment column must hold text that is a key of
            // AllEnvironmentTypes.
            var loginName = selectedRow.Cells[colLogin.Index].Value.ToString();

            // The text written by ToPostOfficeEnvironmentTypeAsString in PopulateGrid is turned
            // back into an environment here through AllEnvironmentTypes.
            var environment = PostOfficeEnvironment.AllEnvironmentTypes[selectedRow.Cells[colPostOfficeEnvironment.Index].Value.ToString()];
            // A null result from Find leaves the links disabled and makes edit and delete do
            // nothing.
            return
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Find(environment,
                    loginName);
        }

        private void linkEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The Edit link and a double click on the grid both go through OpenLoginForEdit.
                OpenLoginForEdit();
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Opens the selected login in GMViewLogin and swaps the stored login for the edited one
        /// after a duplicate check.
        /// </summary>
        private void OpenLoginForEdit()
        {
            var loginToEdit = GetSelectedLogin();

            if (loginToEdit == null)
            {
                return;
            }

            // The dialog gets the stored login and returns its result in Login, which is compared
            // with loginToEdit below; the using block disposes the dialog on every exit path.
            using (GMViewLogin loginForm = new GMViewLogin(loginToEdit))
            {
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    // Any result other than OK leaves the stored login as it was.
                    return;
                }

                // The duplicate check runs only when the name or environment changed. Otherwise
                // Find would return the login being edited and always report a duplicate.
                if (loginToEdit.Name != loginForm.Login.Name ||
                    loginToEdit.PostOfficeType != loginForm.Login.PostOfficeType)
                {
                    if (GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Find(loginForm.Login.PostOfficeType, loginForm.Login.Name) != null)
                    {
                        MessageDialog.ShowErrorMessage(
                            string.Format("Login {0} already exists for the same {1} environment. " +
                                          "Duplicated logins are not allowed. No changes are made to this login.",
                                loginForm.Login.Name, PostOfficeEnvironment.ServerName), "Error");
                        return;
                    }
                }

                // The original is removed only after the duplicate check passes, so a rejected
                // edit leaves the stored login untouched.
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Remove(loginToEdit);
                // The edited login goes in as a new entry; the grid order comes from sorting by
                // name, not from list position.
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Add(loginForm.Login);

                // The grid is rebuilt, so the row that was being edited is no longer selected.
                PopulateGrid();
            }
        }

        private void linkAddCredential_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Passing null opens the login dialog without an existing login, for a new entry.
                using (GMViewLogin loginForm = new GMViewLogin(null))
                {
                    if (loginForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // An OK result can still come with no login, in which case nothing is added.
                    if (loginForm.Login == null) return;

                    // A login is a duplicate when its name and environment both match a stored
                    // one. The same name under another environment is allowed.
                    if (GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Find(
                        loginForm.Login.PostOfficeType, loginForm.Login.Name) != null)
                    {
                        MessageDialog.ShowErrorMessage(
                            string.Format("Login {0} already exists for the same {1} environment. " +
                                          "Duplicated logins are not allowed. No changes are made to this login.",
                                loginForm.Login.Name, PostOfficeEnvironment.ServerName), "Error");
                        return;
                    }
                    // A login whose environment belongs to the other edition is stored but
                    // filtered out of the grid by PopulateGrid.
                    GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Add(loginForm.Login);

                    PopulateGrid();
                }
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void linkDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Uses the same name and environment lookup as editing, so a row without a
                // matching login deletes nothing.
                var loginToDelete = GetSelectedLogin();

                if (loginToDelete == null)
                {
                    return;
                }

                // Only an explicit Yes deletes the login. The removal stays in memory until Save.
                if (MessageDialog.Show(string.Format("Are you sure you want to delete login {0}?", loginToDelete.Name),
                    "Confirmation", GlobalResources.GS, MessageDialogButtonsEnum.YesNo, SystemIcons.Warning) !=
                    DialogResult.Yes)
                {
                    return;
                }
                // Removes the instance returned by Find, so exactly the matched login is dropped
                // from the settings.
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Remove(loginToDelete);

                // Rebuilding the grid removes the row and clears the selection, which disables
                // Edit and Delete again.
                PopulateGrid();
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void gridPostOfficeCredentials_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double click anywhere on the grid acts on whatever row is currently selected.
                OpenLoginForEdit();
            }
            catch (Exception ex)
            {
                Common.Services.LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Disposes the component container when disposing is true, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. Enter triggers Save through AcceptButton
        /// and Escape triggers Cancel through CancelButton. The grid allows full-row single
        /// selection only, and Edit and Delete start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMViewAllCredentials));
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.gridPostOfficeCredentials = new System.Windows.Forms.DataGridView();
            this.colLogin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHaadLicenses = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPostOfficeEnvironment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linkAddCredential = new System.Windows.Forms.LinkLabel();
            this.linkEdit = new System.Windows.Forms.LinkLabel();
            this.linkDelete = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gridPostOfficeCredentials)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Location = new System.Drawing.Point(626, 21);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(0, 12, 24, 0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "&Save";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(626, 50);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // gridPostOfficeCredentials
            // 
            this.gridPostOfficeCredentials.AllowUserToAddRows = false;
            this.gridPostOfficeCredentials.AllowUserToDeleteRows = false;
            this.gridPostOfficeCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPostOfficeCredentials.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridPostOfficeCredentials.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPostOfficeCredentials.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLogin,
            this.colHaadLicenses,
            this.colPostOfficeEnvironment});
            this.gridPostOfficeCredentials.Location = new System.Drawing.Point(33, 21);
            this.gridPostOfficeCredentials.Margin = new System.Windows.Forms.Padding(24, 12, 24, 0);
            this.gridPostOfficeCredentials.MultiSelect = false;
            this.gridPostOfficeCredentials.Name = "gridPostOfficeCredentials";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPostOfficeCredentials.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridPostOfficeCredentials.RowHeadersWidth = 25;
            this.gridPostOfficeCredentials.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPostOfficeCredentials.Size = new System.Drawing.Size(569, 247);
            this.gridPostOfficeCredentials.TabIndex = 0;
            this.gridPostOfficeCredentials.SelectionChanged += new System.EventHandler(this.gridPostOfficeCredentials_SelectionChanged);
            this.gridPostOfficeCredentials.DoubleClick += new System.EventHandler(this.gridPostOfficeCredentials_DoubleClick);
            // 
            // colLogin
            // 
            this.colLogin.HeaderText = "Login";
            this.colLogin.Name = "colLogin";
            this.colLogin.ReadOnly = true;
            this.colLogin.Width = 191;
            // 
            // colHaadLicenses
            // 
            this.colHaadLicenses.FillWeight = 200F;
            this.colHaadLicenses.HeaderText = "Licenses";
            this.colHaadLicenses.Name = "colHaadLicenses";
            this.colHaadLicenses.ReadOnly = true;
            this.colHaadLicenses.Width = 192;
            // 
            // colPostOfficeEnvironment
            // 
            this.colPostOfficeEnvironment.FillWeight = 150F;
            this.colPostOfficeEnvironment.HeaderText = "Post Office";
            this.colPostOfficeEnvironment.Name = "colPostOfficeEnvironment";
            this.colPostOfficeEnvironment.ReadOnly = true;
            this.colPostOfficeEnvironment.Width = 130;
            // 
            // linkAddCredential
            // 
            this.linkAddCredential.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkAddCredential.AutoSize = true;
            this.linkAddCredential.Location = new System.Drawing.Point(439, 274);
            this.linkAddCredential.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkAddCredential.Name = "linkAddCredential";
            this.linkAddCredential.Size = new System.Drawing.Size(74, 13);
            this.linkAddCredential.TabIndex = 2;
            this.linkAddCredential.TabStop = true;
            this.linkAddCredential.Text = "Add new login";
            this.linkAddCredential.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAddCredential_LinkClicked);
            // 
            // linkEdit
            // 
            this.linkEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkEdit.AutoSize = true;
            this.linkEdit.Enabled = false;
            this.linkEdit.Location = new System.Drawing.Point(30, 274);
            this.linkEdit.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.linkEdit.Name = "linkEdit";
            this.linkEdit.Size = new System.Drawing.Size(50, 13);
            this.linkEdit.TabIndex = 1;
            this.linkEdit.TabStop = true;
            this.linkEdit.Text = "Edit login";
            this.linkEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEdit_LinkClicked);
            // 
            // linkDelete
            // 
            this.linkDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkDelete.AutoSize = true;
            this.linkDelete.Enabled = false;
            this.linkDelete.Location = new System.Drawing.Point(539, 274);
            this.linkDelete.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkDelete.Name = "linkDelete";
            this.linkDelete.Size = new System.Drawing.Size(63, 13);
            this.linkDelete.TabIndex = 3;
            this.linkDelete.TabStop = true;
            this.linkDelete.Text = "Delete login";
            this.linkDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDelete_LinkClicked);
            // 
            // GMViewAllCredentials
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(734, 311);
            this.Controls.Add(this.linkDelete);
            this.Controls.Add(this.linkEdit);
            this.Controls.Add(this.linkAddCredential);
            this.Controls.Add(this.gridPostOfficeCredentials);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMViewAllCredentials";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login to Post Office";
            this.Load += new System.EventHandler(this.GMViewAllCredentials_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridPostOfficeCredentials)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
