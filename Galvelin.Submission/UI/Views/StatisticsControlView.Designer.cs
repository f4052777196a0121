namespace Galvelin.Submission.UI.Views
{
    partial class StatisticsControlView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewPrSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnPrSummaryFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPrSummaryTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPrSummaryMemberId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPrSummaryPayerId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPrSummaryTpaId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPrSummaryPackageName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridSummary = new DevExpress.XtraGrid.GridControl();
            this.gridViewRaSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnRaSummaryFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryClaimId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryIdPayer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryPaymentReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryPaymentAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnRaSummaryTakeBackAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewEsSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnEsSummaryEncounterId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnEsSummaryProviderCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnEsSummaryPatientId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnEsSummaryType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnEsSummaryStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnEsSummaryEnd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewCsSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnCsSummaryFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryClaimId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryIdPayer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryPayer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryMemberId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryClaimedAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCsSummaryResubmission = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridFiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnFileFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFileTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFileRecordCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabControlStatistics = new System.Windows.Forms.TabControl();
            this.tabPageFiles = new System.Windows.Forms.TabPage();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPrSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRaSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEsSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCsSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).BeginInit();
            this.tabControlStatistics.SuspendLayout();
            this.tabPageFiles.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridViewPrSummary
            // 
            this.gridViewPrSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnPrSummaryFrom,
            this.columnPrSummaryTo,
            this.columnPrSummaryMemberId,
            this.columnPrSummaryPayerId,
            this.columnPrSummaryTpaId,
            this.columnPrSummaryPackageName});
            this.gridViewPrSummary.GridControl = this.gridSummary;
            this.gridViewPrSummary.Name = "gridViewPrSummary";
            this.gridViewPrSummary.OptionsBehavior.Editable = false;
            this.gridViewPrSummary.OptionsFilter.AllowFilterEditor = false;
            this.gridViewPrSummary.OptionsView.RowAutoHeight = true;
            this.gridViewPrSummary.OptionsView.ShowGroupPanel = false;
            // 
            // columnPrSummaryFrom
            // 
            this.columnPrSummaryFrom.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryFrom.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryFrom.Caption = "From";
            this.columnPrSummaryFrom.FieldName = "From";
            this.columnPrSummaryFrom.Name = "columnPrSummaryFrom";
            this.columnPrSummaryFrom.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryFrom.Visible = true;
            this.columnPrSummaryFrom.VisibleIndex = 0;
            // 
            // columnPrSummaryTo
            // 
            this.columnPrSummaryTo.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryTo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryTo.Caption = "To";
            this.columnPrSummaryTo.FieldName = "To";
            this.columnPrSummaryTo.Name = "columnPrSummaryTo";
            this.columnPrSummaryTo.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryTo.Visible = true;
            this.columnPrSummaryTo.VisibleIndex = 1;
            // 
            // columnPrSummaryMemberId
            // 
            this.columnPrSummaryMemberId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryMemberId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryMemberId.Caption = "Member ID";
            this.columnPrSummaryMemberId.FieldName = "MemberId";
            this.columnPrSummaryMemberId.Name = "columnPrSummaryMemberId";
            this.columnPrSummaryMemberId.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryMemberId.Visible = true;
            this.columnPrSummaryMemberId.VisibleIndex = 2;
            // 
            // columnPrSummaryPayerId
            // 
            this.columnPrSummaryPayerId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryPayerId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryPayerId.Caption = "Payer ID";
            this.columnPrSummaryPayerId.FieldName = "PayerId";
            this.columnPrSummaryPayerId.Name = "columnPrSummaryPayerId";
            this.columnPrSummaryPayerId.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryPayerId.Visible = true;
            this.columnPrSummaryPayerId.VisibleIndex = 3;
            // 
            // columnPrSummaryTpaId
            // 
            this.columnPrSummaryTpaId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryTpaId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryTpaId.Caption = "TPA ID";
            this.columnPrSummaryTpaId.FieldName = "TpaId";
            this.columnPrSummaryTpaId.Name = "columnPrSummaryTpaId";
            this.columnPrSummaryTpaId.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryTpaId.Visible = true;
            this.columnPrSummaryTpaId.VisibleIndex = 4;
            // 
            // columnPrSummaryPackageName
            // 
            this.columnPrSummaryPackageName.AppearanceHeader.Options.UseTextOptions = true;
            this.columnPrSummaryPackageName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnPrSummaryPackageName.Caption = "Package Name";
            this.columnPrSummaryPackageName.FieldName = "PackageName";
            this.columnPrSummaryPackageName.Name = "columnPrSummaryPackageName";
            this.columnPrSummaryPackageName.OptionsColumn.ReadOnly = true;
            this.columnPrSummaryPackageName.Visible = true;
            this.columnPrSummaryPackageName.VisibleIndex = 5;
            // 
            // gridSummary
            // 
            this.gridSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            gridLevelNode1.LevelTemplate = this.gridViewPrSummary;
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.LevelTemplate = this.gridViewRaSummary;
            gridLevelNode2.RelationName = "Level2";
            gridLevelNode3.LevelTemplate = this.gridViewEsSummary;
            gridLevelNode3.RelationName = "Level3";
            this.gridSummary.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2,
            gridLevelNode3});
            this.gridSummary.Location = new System.Drawing.Point(23, 23);
            this.gridSummary.MainView = this.gridViewCsSummary;
            this.gridSummary.Margin = new System.Windows.Forms.Padding(20);
            this.gridSummary.Name = "gridSummary";
            this.gridSummary.Size = new System.Drawing.Size(790, 128);
            this.gridSummary.TabIndex = 0;
            this.gridSummary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRaSummary,
            this.gridViewEsSummary,
            this.gridViewCsSummary,
            this.gridViewPrSummary});
            // 
            // gridViewRaSummary
            // 
            this.gridViewRaSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnRaSummaryFrom,
            this.columnRaSummaryTo,
            this.columnRaSummaryClaimId,
            this.columnRaSummaryIdPayer,
            this.columnRaSummaryPaymentReference,
            this.columnRaSummaryPaymentAmount,
            this.columnRaSummaryTakeBackAmount});
            this.gridViewRaSummary.GridControl = this.gridSummary;
            this.gridViewRaSummary.Name = "gridViewRaSummary";
            this.gridViewRaSummary.OptionsBehavior.Editable = false;
            this.gridViewRaSummary.OptionsFilter.AllowFilterEditor = false;
            this.gridViewRaSummary.OptionsView.RowAutoHeight = true;
            this.gridViewRaSummary.OptionsView.ShowGroupPanel = false;
            // 
            // columnRaSummaryFrom
            // 
            this.columnRaSummaryFrom.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryFrom.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryFrom.Caption = "From";
            this.columnRaSummaryFrom.FieldName = "From";
            this.columnRaSummaryFrom.Name = "columnRaSummaryFrom";
            this.columnRaSummaryFrom.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryFrom.Visible = true;
            this.columnRaSummaryFrom.VisibleIndex = 0;
            // 
            // columnRaSummaryTo
            // 
            this.columnRaSummaryTo.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryTo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryTo.Caption = "To";
            this.columnRaSummaryTo.FieldName = "To";
            this.columnRaSummaryTo.Name = "columnRaSummaryTo";
            this.columnRaSummaryTo.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryTo.Visible = true;
            this.columnRaSummaryTo.VisibleIndex = 1;
            // 
            // columnRaSummaryClaimId
            // 
            this.columnRaSummaryClaimId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryClaimId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryClaimId.Caption = "Claim ID";
            this.columnRaSummaryClaimId.FieldName = "ClaimId";
            this.columnRaSummaryClaimId.Name = "columnRaSummaryClaimId";
            this.columnRaSummaryClaimId.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryClaimId.Visible = true;
            this.columnRaSummaryClaimId.VisibleIndex = 2;
            // 
            // columnRaSummaryIdPayer
            // 
            this.columnRaSummaryIdPayer.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryIdPayer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryIdPayer.Caption = "ID Payer";
            this.columnRaSummaryIdPayer.FieldName = "IdPayer";
            this.columnRaSummaryIdPayer.Name = "columnRaSummaryIdPayer";
            this.columnRaSummaryIdPayer.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryIdPayer.Visible = true;
            this.columnRaSummaryIdPayer.VisibleIndex = 3;
            // 
            // columnRaSummaryPaymentReference
            // 
            this.columnRaSummaryPaymentReference.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryPaymentReference.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryPaymentReference.Caption = "Payment Reference";
            this.columnRaSummaryPaymentReference.FieldName = "PaymentReference";
            this.columnRaSummaryPaymentReference.Name = "columnRaSummaryPaymentReference";
            this.columnRaSummaryPaymentReference.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryPaymentReference.Visible = true;
            this.columnRaSummaryPaymentReference.VisibleIndex = 4;
            // 
            // columnRaSummaryPaymentAmount
            // 
            this.columnRaSummaryPaymentAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryPaymentAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryPaymentAmount.Caption = "Payment Amount";
            this.columnRaSummaryPaymentAmount.FieldName = "PaymentAmount";
            this.columnRaSummaryPaymentAmount.Name = "columnRaSummaryPaymentAmount";
            this.columnRaSummaryPaymentAmount.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryPaymentAmount.Visible = true;
            this.columnRaSummaryPaymentAmount.VisibleIndex = 5;
            // 
            // columnRaSummaryTakeBackAmount
            // 
            this.columnRaSummaryTakeBackAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRaSummaryTakeBackAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnRaSummaryTakeBackAmount.Caption = "Take Back Amount";
            this.columnRaSummaryTakeBackAmount.FieldName = "TakeBackAmount";
            this.columnRaSummaryTakeBackAmount.Name = "columnRaSummaryTakeBackAmount";
            this.columnRaSummaryTakeBackAmount.OptionsColumn.ReadOnly = true;
            this.columnRaSummaryTakeBackAmount.Visible = true;
            this.columnRaSummaryTakeBackAmount.VisibleIndex = 6;
            // 
            // gridViewEsSummary
            // 
            this.gridViewEsSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnEsSummaryEncounterId,
            this.columnEsSummaryProviderCode,
            this.columnEsSummaryPatientId,
            this.columnEsSummaryType,
            this.columnEsSummaryStart,
            this.columnEsSummaryEnd});
            this.gridViewEsSummary.GridControl = this.gridSummary;
            this.gridViewEsSummary.Name = "gridViewEsSummary";
            this.gridViewEsSummary.OptionsBehavior.Editable = false;
            this.gridViewEsSummary.OptionsFilter.AllowFilterEditor = false;
            this.gridViewEsSummary.OptionsView.RowAutoHeight = true;
            this.gridViewEsSummary.OptionsView.ShowGroupPanel = false;
            // 
            // columnEsSummaryEncounterId
            // 
            this.columnEsSummaryEncounterId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryEncounterId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryEncounterId.Caption = "Encounter ID";
            this.columnEsSummaryEncounterId.FieldName = "EncounterId";
            this.columnEsSummaryEncounterId.Name = "columnEsSummaryEncounterId";
            this.columnEsSummaryEncounterId.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryEncounterId.Visible = true;
            this.columnEsSummaryEncounterId.VisibleIndex = 0;
            // 
            // columnEsSummaryProviderCode
            // 
            this.columnEsSummaryProviderCode.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryProviderCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryProviderCode.Caption = "Provider Code";
            this.columnEsSummaryProviderCode.FieldName = "ProviderCode";
            this.columnEsSummaryProviderCode.Name = "columnEsSummaryProviderCode";
            this.columnEsSummaryProviderCode.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryProviderCode.Visible = true;
            this.columnEsSummaryProviderCode.VisibleIndex = 1;
            // 
            // columnEsSummaryPatientId
            // 
            this.columnEsSummaryPatientId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryPatientId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryPatientId.Caption = "Patient ID";
            this.columnEsSummaryPatientId.FieldName = "PatientId";
            this.columnEsSummaryPatientId.Name = "columnEsSummaryPatientId";
            this.columnEsSummaryPatientId.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryPatientId.Visible = true;
            this.columnEsSummaryPatientId.VisibleIndex = 2;
            // 
            // columnEsSummaryType
            // 
            this.columnEsSummaryType.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryType.Caption = "Encounter Type";
            this.columnEsSummaryType.FieldName = "Type";
            this.columnEsSummaryType.Name = "columnEsSummaryType";
            this.columnEsSummaryType.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryType.Visible = true;
            this.columnEsSummaryType.VisibleIndex = 3;
            // 
            // columnEsSummaryStart
            // 
            this.columnEsSummaryStart.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryStart.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryStart.Caption = "Encounter Start";
            this.columnEsSummaryStart.FieldName = "Start";
            this.columnEsSummaryStart.Name = "columnEsSummaryStart";
            this.columnEsSummaryStart.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryStart.Visible = true;
            this.columnEsSummaryStart.VisibleIndex = 4;
            // 
            // columnEsSummaryEnd
            // 
            this.columnEsSummaryEnd.AppearanceHeader.Options.UseTextOptions = true;
            this.columnEsSummaryEnd.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnEsSummaryEnd.Caption = "Encounter End";
            this.columnEsSummaryEnd.FieldName = "End";
            this.columnEsSummaryEnd.Name = "columnEsSummaryEnd";
            this.columnEsSummaryEnd.OptionsColumn.ReadOnly = true;
            this.columnEsSummaryEnd.Visible = true;
            this.columnEsSummaryEnd.VisibleIndex = 5;
            // 
            // gridViewCsSummary
            // 
            this.gridViewCsSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnCsSummaryFrom,
            this.columnCsSummaryTo,
            this.columnCsSummaryClaimId,
            this.columnCsSummaryIdPayer,
            this.columnCsSummaryPayer,
            this.columnCsSummaryMemberId,
            this.columnCsSummaryClaimedAmount,
            this.columnCsSummary,
            this.columnCsSummaryResubmission});
            this.gridViewCsSummary.GridControl = this.gridSummary;
            this.gridViewCsSummary.Name = "gridViewCsSummary";
            this.gridViewCsSummary.OptionsBehavior.Editable = false;
            this.gridViewCsSummary.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCsSummary.OptionsView.RowAutoHeight = true;
            this.gridViewCsSummary.OptionsView.ShowGroupPanel = false;
            // 
            // columnCsSummaryFrom
            // 
            this.columnCsSummaryFrom.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryFrom.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryFrom.Caption = "From";
            this.columnCsSummaryFrom.FieldName = "From";
            this.columnCsSummaryFrom.Name = "columnCsSummaryFrom";
            this.columnCsSummaryFrom.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryFrom.Visible = true;
            this.columnCsSummaryFrom.VisibleIndex = 0;
            // 
            // columnCsSummaryTo
            // 
            this.columnCsSummaryTo.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryTo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryTo.Caption = "To";
            this.columnCsSummaryTo.FieldName = "To";
            this.columnCsSummaryTo.Name = "columnCsSummaryTo";
            this.columnCsSummaryTo.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryTo.Visible = true;
            this.columnCsSummaryTo.VisibleIndex = 1;
            // 
            // columnCsSummaryClaimId
            // 
            this.columnCsSummaryClaimId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryClaimId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryClaimId.Caption = "Claim ID";
            this.columnCsSummaryClaimId.FieldName = "ClaimId";
            this.columnCsSummaryClaimId.Name = "columnCsSummaryClaimId";
            this.columnCsSummaryClaimId.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryClaimId.Visible = true;
            this.columnCsSummaryClaimId.VisibleIndex = 2;
            // 
            // columnCsSummaryIdPayer
            // 
            this.columnCsSummaryIdPayer.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryIdPayer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryIdPayer.Caption = "ID Payer";
            this.columnCsSummaryIdPayer.FieldName = "IdPayer";
            this.columnCsSummaryIdPayer.Name = "columnCsSummaryIdPayer";
            this.columnCsSummaryIdPayer.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryIdPayer.Visible = true;
            this.columnCsSummaryIdPayer.VisibleIndex = 3;
            // 
            // columnCsSummaryPayer
            // 
            this.columnCsSummaryPayer.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryPayer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryPayer.Caption = "Payer ID";
            this.columnCsSummaryPayer.FieldName = "PayerId";
            this.columnCsSummaryPayer.Name = "columnCsSummaryPayer";
            this.columnCsSummaryPayer.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryPayer.Visible = true;
            this.columnCsSummaryPayer.VisibleIndex = 4;
            // 
            // columnCsSummaryMemberId
            // 
            this.columnCsSummaryMemberId.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryMemberId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryMemberId.Caption = "Member ID";
            this.columnCsSummaryMemberId.FieldName = "MemberId";
            this.columnCsSummaryMemberId.Name = "columnCsSummaryMemberId";
            this.columnCsSummaryMemberId.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryMemberId.Visible = true;
            this.columnCsSummaryMemberId.VisibleIndex = 5;
            // 
            // columnCsSummaryClaimedAmount
            // 
            this.columnCsSummaryClaimedAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryClaimedAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryClaimedAmount.Caption = "Claimed Amount";
            this.columnCsSummaryClaimedAmount.FieldName = "ClaimedAmount";
            this.columnCsSummaryClaimedAmount.Name = "columnCsSummaryClaimedAmount";
            this.columnCsSummaryClaimedAmount.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryClaimedAmount.Visible = true;
            this.columnCsSummaryClaimedAmount.VisibleIndex = 6;
            // 
            // columnCsSummary
            // 
            this.columnCsSummary.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummary.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummary.Caption = "Patient Share";
            this.columnCsSummary.FieldName = "PatientShare";
            this.columnCsSummary.Name = "columnCsSummary";
            this.columnCsSummary.OptionsColumn.ReadOnly = true;
            this.columnCsSummary.Visible = true;
            this.columnCsSummary.VisibleIndex = 7;
            // 
            // columnCsSummaryResubmission
            // 
            this.columnCsSummaryResubmission.AppearanceHeader.Options.UseTextOptions = true;
            this.columnCsSummaryResubmission.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnCsSummaryResubmission.Caption = "Resubmission";
            this.columnCsSummaryResubmission.FieldName = "Resubmission";
            this.columnCsSummaryResubmission.Name = "columnCsSummaryResubmission";
            this.columnCsSummaryResubmission.OptionsColumn.ReadOnly = true;
            this.columnCsSummaryResubmission.Visible = true;
            this.columnCsSummaryResubmission.VisibleIndex = 8;
            // 
            // gridFiles
            // 
            this.gridFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gridFiles.Location = new System.Drawing.Point(23, 23);
            this.gridFiles.MainView = this.gridViewFiles;
            this.gridFiles.Margin = new System.Windows.Forms.Padding(20);
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.Size = new System.Drawing.Size(790, 128);
            this.gridFiles.TabIndex = 8;
            this.gridFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFiles});
            // 
            // gridViewFiles
            // 
            this.gridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnFileFrom,
            this.columnFileTo,
            this.columnFileRecordCount,
            this.columnFileName});
            this.gridViewFiles.GridControl = this.gridFiles;
            this.gridViewFiles.Name = "gridViewFiles";
            this.gridViewFiles.OptionsBehavior.Editable = false;
            this.gridViewFiles.OptionsFilter.AllowFilterEditor = false;
            this.gridViewFiles.OptionsView.RowAutoHeight = true;
            this.gridViewFiles.OptionsView.ShowGroupPanel = false;
            // 
            // columnFileFrom
            // 
            this.columnFileFrom.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFileFrom.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFileFrom.Caption = "From";
            this.columnFileFrom.FieldName = "From";
            this.columnFileFrom.Name = "columnFileFrom";
            this.columnFileFrom.OptionsColumn.ReadOnly = true;
            this.columnFileFrom.Visible = true;
            this.columnFileFrom.VisibleIndex = 0;
            // 
            // columnFileTo
            // 
            this.columnFileTo.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFileTo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFileTo.Caption = "To";
            this.columnFileTo.FieldName = "To";
            this.columnFileTo.Name = "columnFileTo";
            this.columnFileTo.OptionsColumn.ReadOnly = true;
            this.columnFileTo.Visible = true;
            this.columnFileTo.VisibleIndex = 1;
            // 
            // columnFileRecordCount
            // 
            this.columnFileRecordCount.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFileRecordCount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFileRecordCount.Caption = "Record Count";
            this.columnFileRecordCount.FieldName = "RecordCount";
            this.columnFileRecordCount.Name = "columnFileRecordCount";
            this.columnFileRecordCount.OptionsColumn.ReadOnly = true;
            this.columnFileRecordCount.Visible = true;
            this.columnFileRecordCount.VisibleIndex = 2;
            // 
            // columnFileName
            // 
            this.columnFileName.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFileName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFileName.Caption = "File Name";
            this.columnFileName.FieldName = "FileName";
            this.columnFileName.Name = "columnFileName";
            this.columnFileName.OptionsColumn.ReadOnly = true;
            this.columnFileName.Visible = true;
            this.columnFileName.VisibleIndex = 3;
            // 
            // tabControlStatistics
            // 
            this.tabControlStatistics.Controls.Add(this.tabPageFiles);
            this.tabControlStatistics.Controls.Add(this.tabPageSummary);
            this.tabControlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlStatistics.ItemSize = new System.Drawing.Size(100, 18);
            this.tabControlStatistics.Location = new System.Drawing.Point(0, 0);
            this.tabControlStatistics.Name = "tabControlStatistics";
            this.tabControlStatistics.SelectedIndex = 0;
            this.tabControlStatistics.Size = new System.Drawing.Size(844, 200);
            this.tabControlStatistics.TabIndex = 12;
            // 
            // tabPageFiles
            // 
            this.tabPageFiles.Controls.Add(this.gridFiles);
            this.tabPageFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPageFiles.Name = "tabPageFiles";
            this.tabPageFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFiles.Size = new System.Drawing.Size(836, 174);
            this.tabPageFiles.TabIndex = 0;
            this.tabPageFiles.Text = "Submission Files";
            this.tabPageFiles.UseVisualStyleBackColor = true;
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.gridSummary);
            this.tabPageSummary.Location = new System.Drawing.Point(4, 22);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSummary.Size = new System.Drawing.Size(836, 174);
            this.tabPageSummary.TabIndex = 1;
            this.tabPageSummary.Text = "Claims Summary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // StatisticsControlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlStatistics);
            this.Name = "StatisticsControlView";
            this.Size = new System.Drawing.Size(844, 200);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPrSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRaSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEsSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCsSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).EndInit();
            this.tabControlStatistics.ResumeLayout(false);
            this.tabPageFiles.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlStatistics;
        private System.Windows.Forms.TabPage tabPageFiles;
        private System.Windows.Forms.TabPage tabPageSummary;
        private DevExpress.XtraGrid.GridControl gridFiles;
        private DevExpress.XtraGrid.Columns.GridColumn columnFileFrom;
        private DevExpress.XtraGrid.Columns.GridColumn columnFileTo;
        private DevExpress.XtraGrid.Columns.GridColumn columnFileRecordCount;
        private DevExpress.XtraGrid.Columns.GridColumn columnFileName;
        private DevExpress.XtraGrid.GridControl gridSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCsSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEsSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewRaSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPrSummary;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryFrom;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryTo;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryClaimId;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryIdPayer;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryPayer;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryMemberId;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryClaimedAmount;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummaryResubmission;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryEncounterId;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryProviderCode;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryPatientId;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryType;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryStart;
        private DevExpress.XtraGrid.Columns.GridColumn columnEsSummaryEnd;
        private DevExpress.XtraGrid.Columns.GridColumn columnCsSummary;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryFrom;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryTo;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryClaimId;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryIdPayer;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryPaymentReference;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryPaymentAmount;
        private DevExpress.XtraGrid.Columns.GridColumn columnRaSummaryTakeBackAmount;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryFrom;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryTo;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryMemberId;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryPayerId;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryTpaId;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrSummaryPackageName;

        public string TabPageSummaryName {
            set {
                this.tabPageSummary.Text = value;
            }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView ActiveGridViewSummary {
            get { return this.gridSummary.MainView as DevExpress.XtraGrid.Views.Grid.GridView; }
            set { this.gridSummary.MainView = value; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewCsSummary {
            get { return this.gridViewCsSummary; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewRaSummary {
            get { return this.gridViewRaSummary; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewPrSummary {
            get { return this.gridViewPrSummary; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewEsSummary {
            get { return this.gridViewEsSummary; }
        }

        public object FilesDataSource {
            set {
                this.gridFiles.DataSource = value;
                (this.gridFiles.MainView as DevExpress.XtraGrid.Views.Grid.GridView)?.BestFitColumns(true);
            }
        }

        public object SummaryDataSource {
            set {
                this.gridSummary.DataSource = value;
                (this.gridSummary.MainView as DevExpress.XtraGrid.Views.Grid.GridView)?.BestFitColumns(true);
            }
        }
    }
}
