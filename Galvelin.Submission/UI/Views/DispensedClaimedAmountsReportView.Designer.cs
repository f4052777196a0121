namespace Galvelin.Submission.UI.Views
{
    partial class DispensedClaimedAmountsReportView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispensedClaimedAmountsReportView));
            this.linkToday = new System.Windows.Forms.LinkLabel();
            this.linkThisWeek = new System.Windows.Forms.LinkLabel();
            this.linkThisMonth = new System.Windows.Forms.LinkLabel();
            this.linkLastMonth = new System.Windows.Forms.LinkLabel();
            this.dtClaimCreationDateTo = new DevExpress.XtraEditors.DateEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.dtClaimCreationDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonGenerateReport = new System.Windows.Forms.Button();
            this.linkClose = new System.Windows.Forms.LinkLabel();
            this.filtersImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filtersImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // linkToday
            // 
            this.linkToday.AutoSize = true;
            this.linkToday.Location = new System.Drawing.Point(165, 58);
            this.linkToday.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkToday.Name = "linkToday";
            this.linkToday.Size = new System.Drawing.Size(37, 13);
            this.linkToday.TabIndex = 98;
            this.linkToday.TabStop = true;
            this.linkToday.Text = "Today";
            this.linkToday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTodayLickClickedHandler);
            // 
            // linkThisWeek
            // 
            this.linkThisWeek.AutoSize = true;
            this.linkThisWeek.Location = new System.Drawing.Point(212, 58);
            this.linkThisWeek.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkThisWeek.Name = "linkThisWeek";
            this.linkThisWeek.Size = new System.Drawing.Size(56, 13);
            this.linkThisWeek.TabIndex = 99;
            this.linkThisWeek.TabStop = true;
            this.linkThisWeek.Text = "This week";
            this.linkThisWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnThisWeekLinkClickedHandler);
            // 
            // linkThisMonth
            // 
            this.linkThisMonth.AutoSize = true;
            this.linkThisMonth.Location = new System.Drawing.Point(280, 58);
            this.linkThisMonth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkThisMonth.Name = "linkThisMonth";
            this.linkThisMonth.Size = new System.Drawing.Size(59, 13);
            this.linkThisMonth.TabIndex = 100;
            this.linkThisMonth.TabStop = true;
            this.linkThisMonth.Text = "This month";
            this.linkThisMonth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnThisMonthLinkClickedHandler);
            // 
            // linkLastMonth
            // 
            this.linkLastMonth.AutoSize = true;
            this.linkLastMonth.Location = new System.Drawing.Point(356, 58);
            this.linkLastMonth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLastMonth.Name = "linkLastMonth";
            this.linkLastMonth.Size = new System.Drawing.Size(59, 13);
            this.linkLastMonth.TabIndex = 101;
            this.linkLastMonth.TabStop = true;
            this.linkLastMonth.Text = "Last month";
            this.linkLastMonth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLastMonthLinkClickedHandler);
            // 
            // dtClaimCreationDateTo
            // 
            this.dtClaimCreationDateTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtClaimCreationDateTo.EditValue = null;
            this.dtClaimCreationDateTo.Location = new System.Drawing.Point(369, 32);
            this.dtClaimCreationDateTo.Name = "dtClaimCreationDateTo";
            this.dtClaimCreationDateTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dtClaimCreationDateTo.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dtClaimCreationDateTo.Properties.Appearance.Options.UseFont = true;
            this.dtClaimCreationDateTo.Properties.Appearance.Options.UseTextOptions = true;
            this.dtClaimCreationDateTo.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.dtClaimCreationDateTo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.dtClaimCreationDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(null)), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", ((object)(null)), ((DevExpress.Utils.SuperToolTip)(null)), true)});
            this.dtClaimCreationDateTo.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dtClaimCreationDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtClaimCreationDateTo.Properties.DisplayFormat.FormatString = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtClaimCreationDateTo.Properties.EditFormat.FormatString = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtClaimCreationDateTo.Properties.Mask.EditMask = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateTo.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dtClaimCreationDateTo.Properties.ShowOk = DevExpress.Utils.DefaultBoolean.True;
            this.dtClaimCreationDateTo.Size = new System.Drawing.Size(158, 20);
            this.dtClaimCreationDateTo.TabIndex = 97;
            this.dtClaimCreationDateTo.DateTimeChanged += new System.EventHandler(this.OnCreationDateToDateTimeChangedHandler);
            this.dtClaimCreationDateTo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnCreationDateToButtonClickHandler);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(341, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 13);
            this.label2.TabIndex = 96;
            this.label2.Text = "and";
            // 
            // dtClaimCreationDateFrom
            // 
            this.dtClaimCreationDateFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtClaimCreationDateFrom.EditValue = null;
            this.dtClaimCreationDateFrom.Location = new System.Drawing.Point(163, 32);
            this.dtClaimCreationDateFrom.Name = "dtClaimCreationDateFrom";
            this.dtClaimCreationDateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dtClaimCreationDateFrom.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dtClaimCreationDateFrom.Properties.Appearance.Options.UseFont = true;
            this.dtClaimCreationDateFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.dtClaimCreationDateFrom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.dtClaimCreationDateFrom.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.dtClaimCreationDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(null)), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", ((object)(null)), ((DevExpress.Utils.SuperToolTip)(null)), true)});
            this.dtClaimCreationDateFrom.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dtClaimCreationDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtClaimCreationDateFrom.Properties.DisplayFormat.FormatString = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtClaimCreationDateFrom.Properties.EditFormat.FormatString = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtClaimCreationDateFrom.Properties.Mask.EditMask = "dd-MMM-yyyy HH:mm";
            this.dtClaimCreationDateFrom.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dtClaimCreationDateFrom.Properties.ShowOk = DevExpress.Utils.DefaultBoolean.True;
            this.dtClaimCreationDateFrom.Size = new System.Drawing.Size(173, 20);
            this.dtClaimCreationDateFrom.TabIndex = 95;
            this.dtClaimCreationDateFrom.DateTimeChanged += new System.EventHandler(this.OnCreationDateFromDateTimeChangedHandler);
            this.dtClaimCreationDateFrom.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnCreationDateFromButtonClickHandler);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 13);
            this.label1.TabIndex = 94;
            this.label1.Text = "Claim creation date between:";
            // 
            // buttonGenerateReport
            // 
            this.buttonGenerateReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerateReport.Enabled = false;
            this.buttonGenerateReport.Location = new System.Drawing.Point(556, 28);
            this.buttonGenerateReport.Name = "buttonGenerateReport";
            this.buttonGenerateReport.Size = new System.Drawing.Size(108, 26);
            this.buttonGenerateReport.TabIndex = 226;
            this.buttonGenerateReport.Text = "&Generate Report";
            this.buttonGenerateReport.UseVisualStyleBackColor = true;
            this.buttonGenerateReport.Click += new System.EventHandler(this.OnBtnGenerateReportClickHandler);
            // 
            // linkClose
            // 
            this.linkClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkClose.AutoSize = true;
            this.linkClose.Location = new System.Drawing.Point(590, 58);
            this.linkClose.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkClose.Name = "linkClose";
            this.linkClose.Size = new System.Drawing.Size(33, 13);
            this.linkClose.TabIndex = 227;
            this.linkClose.TabStop = true;
            this.linkClose.Text = "Close";
            this.linkClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCloseLinkClickedHandler);
            // 
            // filtersImageCollection
            // 
            this.filtersImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("filtersImageCollection.ImageStream")));
            this.filtersImageCollection.Images.SetKeyName(0, "Untitled1.png");
            this.filtersImageCollection.Images.SetKeyName(1, "Untitled2.png");
            // 
            // DispensedClaimedAmountsReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkClose);
            this.Controls.Add(this.buttonGenerateReport);
            this.Controls.Add(this.linkToday);
            this.Controls.Add(this.linkThisWeek);
            this.Controls.Add(this.linkThisMonth);
            this.Controls.Add(this.linkLastMonth);
            this.Controls.Add(this.dtClaimCreationDateTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtClaimCreationDateFrom);
            this.Controls.Add(this.label1);
            this.Name = "DispensedClaimedAmountsReportView";
            this.Size = new System.Drawing.Size(677, 109);
            this.Load += new System.EventHandler(this.OnControlLoadHandler);
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtClaimCreationDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filtersImageCollection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkToday;
        private System.Windows.Forms.LinkLabel linkThisWeek;
        private System.Windows.Forms.LinkLabel linkThisMonth;
        private System.Windows.Forms.LinkLabel linkLastMonth;
        private DevExpress.XtraEditors.DateEdit dtClaimCreationDateTo;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.DateEdit dtClaimCreationDateFrom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonGenerateReport;
        private System.Windows.Forms.LinkLabel linkClose;
        private DevExpress.Utils.ImageCollection filtersImageCollection;
    }
}
