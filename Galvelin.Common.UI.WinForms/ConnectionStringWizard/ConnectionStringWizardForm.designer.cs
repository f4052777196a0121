namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard
{
    partial class ConnectionStringWizardForm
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
            this.connectionStringWizardView =
                new Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views.ConnectionStringWizardView();
            this.SuspendLayout();
            // 
            // connectionStringWizardView
            // 
            this.connectionStringWizardView.Location = new System.Drawing.Point(9, 9);
            this.connectionStringWizardView.Margin = new System.Windows.Forms.Padding(0);
            this.connectionStringWizardView.Name = "connectionStringWizardView";
            this.connectionStringWizardView.Size = new System.Drawing.Size(396, 283);
            this.connectionStringWizardView.TabIndex = 0;
            // 
            // ConnectionStringWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 301);
            this.Controls.Add(this.connectionStringWizardView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionStringWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection String Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingHandler);
            this.ResumeLayout(false);
        }
        #endregion

        private ConnectionStringWizard.Views.ConnectionStringWizardView connectionStringWizardView;
    }
}
