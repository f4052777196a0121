namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard
{
    partial class ConnectionStringEditorForm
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
            this.connectionStringEditorView =
                new Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views.ConnectionStringEditorView();
            this.SuspendLayout();
            // 
            // connectionStringEditorView
            // 
            this.connectionStringEditorView.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                     ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                       | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionStringEditorView.EditableText = "";
            this.connectionStringEditorView.Location = new System.Drawing.Point(0, 0);
            this.connectionStringEditorView.Margin = new System.Windows.Forms.Padding(0);
            this.connectionStringEditorView.Name = "connectionStringEditorView";
            this.connectionStringEditorView.Size = new System.Drawing.Size(810, 570);
            this.connectionStringEditorView.TabIndex = 0;
            // 
            // ConnectionStringEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 571);
            this.Controls.Add(this.connectionStringEditorView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionStringEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection String Editor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosedHandler);
            this.ResumeLayout(false);
        }

        #endregion

        private ConnectionStringWizard.Views.ConnectionStringEditorView connectionStringEditorView;
    }
}
