using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Galvelin.Submission.UI.Views
{
    partial class SearchInsuranceLicenseView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtSearchCriterion = new System.Windows.Forms.TextBox();
            this.cmdSelect = new System.Windows.Forms.Button();
            this.lblFoundData = new System.Windows.Forms.Label();
            this.groupSearch = new System.Windows.Forms.GroupBox();
            this.cmdFind = new System.Windows.Forms.Button();
            this.closeLinkBtn = new System.Windows.Forms.LinkLabel();
            this.gridLicenses = new DevExpress.XtraGrid.GridControl();
            this.gridViewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnLicense = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSearchCriterion
            // 
            this.txtSearchCriterion.Location = new System.Drawing.Point(20, 28);
            this.txtSearchCriterion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSearchCriterion.Name = "txtSearchCriterion";
            this.txtSearchCriterion.Size = new System.Drawing.Size(497, 20);
            this.txtSearchCriterion.TabIndex = 0;
            this.txtSearchCriterion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTxtSearchCriterionKeyDownHandler);
            // 
            // cmdSelect
            // 
            this.cmdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdSelect.Enabled = false;
            this.cmdSelect.Location = new System.Drawing.Point(679, 39);
            this.cmdSelect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdSelect.Name = "cmdSelect";
            this.cmdSelect.Size = new System.Drawing.Size(75, 23);
            this.cmdSelect.TabIndex = 41;
            this.cmdSelect.Text = "Se&lect";
            this.cmdSelect.UseVisualStyleBackColor = true;
            this.cmdSelect.Click += new System.EventHandler(this.OnCmdSelectLicenseHandler);
            // 
            // lblFoundData
            // 
            this.lblFoundData.AutoSize = true;
            this.lblFoundData.Location = new System.Drawing.Point(9, 114);
            this.lblFoundData.Name = "lblFoundData";
            this.lblFoundData.Size = new System.Drawing.Size(82, 13);
            this.lblFoundData.TabIndex = 44;
            this.lblFoundData.Text = "Search Results:";
            // 
            // groupSearch
            // 
            this.groupSearch.Controls.Add(this.txtSearchCriterion);
            this.groupSearch.Controls.Add(this.cmdFind);
            this.groupSearch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupSearch.Location = new System.Drawing.Point(11, 13);
            this.groupSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSearch.Name = "groupSearch";
            this.groupSearch.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSearch.Size = new System.Drawing.Size(624, 62);
            this.groupSearch.TabIndex = 43;
            this.groupSearch.TabStop = false;
            this.groupSearch.Text = "Search value:";
            // 
            // cmdFind
            // 
            this.cmdFind.Location = new System.Drawing.Point(534, 25);
            this.cmdFind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.Size = new System.Drawing.Size(75, 23);
            this.cmdFind.TabIndex = 1;
            this.cmdFind.Text = "&Search";
            this.cmdFind.UseVisualStyleBackColor = true;
            this.cmdFind.Click += new System.EventHandler(this.OnCmdFindInsuranceLicenseHandler);
            // 
            // closeLinkBtn
            // 
            this.closeLinkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeLinkBtn.AutoSize = true;
            this.closeLinkBtn.Location = new System.Drawing.Point(721, 13);
            this.closeLinkBtn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.closeLinkBtn.Name = "closeLinkBtn";
            this.closeLinkBtn.Size = new System.Drawing.Size(33, 13);
            this.closeLinkBtn.TabIndex = 150;
            this.closeLinkBtn.TabStop = true;
            this.closeLinkBtn.Text = "Close";
            this.closeLinkBtn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCLoseLinkClickedHandler);
            // 
            // gridLicenses
            // 
            this.gridLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLicenses.Location = new System.Drawing.Point(11, 84);
            this.gridLicenses.MainView = this.gridViewFiles;
            this.gridLicenses.Margin = new System.Windows.Forms.Padding(17, 18, 17, 18);
            this.gridLicenses.Name = "gridLicenses";
            this.gridLicenses.Size = new System.Drawing.Size(743, 269);
            this.gridLicenses.TabIndex = 151;
            this.gridLicenses.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFiles});
            // 
            // gridViewFiles
            // 
            this.gridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnLicense,
            this.columnName});
            this.gridViewFiles.GridControl = this.gridLicenses;
            this.gridViewFiles.Name = "gridViewFiles";
            this.gridViewFiles.OptionsBehavior.Editable = false;
            this.gridViewFiles.OptionsFilter.AllowFilterEditor = false;
            this.gridViewFiles.OptionsView.RowAutoHeight = true;
            this.gridViewFiles.OptionsView.ShowGroupPanel = false;
            // 
            // columnLicense
            // 
            this.columnLicense.AppearanceHeader.Options.UseTextOptions = true;
            this.columnLicense.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnLicense.Caption = "License";
            this.columnLicense.FieldName = "License";
            this.columnLicense.Name = "columnLicense";
            this.columnLicense.OptionsColumn.ReadOnly = true;
            this.columnLicense.Visible = true;
            this.columnLicense.VisibleIndex = 0;
            this.columnLicense.Width = 80;
            // 
            // columnName
            // 
            this.columnName.AppearanceHeader.Options.UseTextOptions = true;
            this.columnName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Name";
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.ReadOnly = true;
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 767;
            // 
            // SearchInsuranceLicenseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridLicenses);
            this.Controls.Add(this.closeLinkBtn);
            this.Controls.Add(this.cmdSelect);
            this.Controls.Add(this.lblFoundData);
            this.Controls.Add(this.groupSearch);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "SearchInsuranceLicenseView";
            this.Size = new System.Drawing.Size(765, 365);
            this.Load += new System.EventHandler(this.OnControlLoadHandler);
            this.groupSearch.ResumeLayout(false);
            this.groupSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox txtSearchCriterion;
        private Button cmdSelect;
        private Label lblFoundData;
        private GroupBox groupSearch;
        private Button cmdFind;
        private LinkLabel closeLinkBtn;
        private DevExpress.XtraGrid.GridControl gridLicenses;
        private GridView gridViewFiles;
        private GridColumn columnLicense;
        private GridColumn columnName;


    }
}
