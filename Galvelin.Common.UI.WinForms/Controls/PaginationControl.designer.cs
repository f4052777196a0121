namespace Galvelin.Common.UI.WinForms.Controls
{
    partial class PaginationControl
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
            this.components = new System.ComponentModel.Container();
            this.cmdNavigateTo = new System.Windows.Forms.Button();
            this.txtCurrentPage = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmdLast = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdPrevious = new System.Windows.Forms.Button();
            this.cmdFirst = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdNavigateTo
            // 
            this.cmdNavigateTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdNavigateTo.Location = new System.Drawing.Point(224, 4);
            this.cmdNavigateTo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdNavigateTo.Name = "cmdNavigateTo";
            this.cmdNavigateTo.Size = new System.Drawing.Size(82, 20);
            this.cmdNavigateTo.TabIndex = 13;
            this.cmdNavigateTo.Text = "Navigate To";
            this.cmdNavigateTo.Click += new System.EventHandler(this.OnCmdNavigateToHandler);
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.Location = new System.Drawing.Point(169, 5);
            this.txtCurrentPage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtCurrentPage.Name = "txtCurrentPage";
            this.txtCurrentPage.Size = new System.Drawing.Size(48, 20);
            this.txtCurrentPage.TabIndex = 15;
            this.txtCurrentPage.Text = "1";
            this.txtCurrentPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Enabled = false;
            this.lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStatus.Location = new System.Drawing.Point(46, 6);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(73, 17);
            this.lblStatus.TabIndex = 14;
            this.lblStatus.Text = "0 / 0";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdLast
            // 
            this.cmdLast.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdLast.Location = new System.Drawing.Point(142, 4);
            this.cmdLast.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdLast.Name = "cmdLast";
            this.cmdLast.Size = new System.Drawing.Size(20, 20);
            this.cmdLast.TabIndex = 12;
            this.cmdLast.Text = ">|";
            this.cmdLast.Click += new System.EventHandler(this.OnCmdLastHandler);
            // 
            // cmdNext
            // 
            this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdNext.Location = new System.Drawing.Point(121, 4);
            this.cmdNext.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(20, 20);
            this.cmdNext.TabIndex = 11;
            this.cmdNext.Text = ">";
            this.cmdNext.Click += new System.EventHandler(this.OnCmdNextHandler);
            // 
            // cmdPrevious
            // 
            this.cmdPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdPrevious.Location = new System.Drawing.Point(25, 4);
            this.cmdPrevious.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdPrevious.Name = "cmdPrevious";
            this.cmdPrevious.Size = new System.Drawing.Size(20, 20);
            this.cmdPrevious.TabIndex = 10;
            this.cmdPrevious.Text = "<";
            this.cmdPrevious.Click += new System.EventHandler(this.OnCmdPreviousHandler);
            // 
            // cmdFirst
            // 
            this.cmdFirst.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdFirst.Location = new System.Drawing.Point(4, 4);
            this.cmdFirst.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdFirst.Name = "cmdFirst";
            this.cmdFirst.Size = new System.Drawing.Size(20, 20);
            this.cmdFirst.TabIndex = 9;
            this.cmdFirst.Text = "|<";
            this.cmdFirst.Click += new System.EventHandler(this.OnCmdFirstHandler);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // PaginationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.cmdNavigateTo);
            this.Controls.Add(this.txtCurrentPage);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmdLast);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdPrevious);
            this.Controls.Add(this.cmdFirst);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "PaginationControl";
            this.Size = new System.Drawing.Size(310, 29);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdNavigateTo;
        private System.Windows.Forms.TextBox txtCurrentPage;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button cmdLast;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdPrevious;
        private System.Windows.Forms.Button cmdFirst;
        private System.Windows.Forms.ErrorProvider errorProvider;

    }
}
