using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galvelin.Submission.UI.Controls
{
    public partial class PoLoginsControl : UserControl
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
            this.labelPostOffice = new System.Windows.Forms.Label();
            this.cbPostOffice = new System.Windows.Forms.ComboBox();
            this.labelActiveLogin = new System.Windows.Forms.Label();
            this.cbLogin = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelPostOffice
            // 
            this.labelPostOffice.AutoSize = true;
            this.labelPostOffice.Location = new System.Drawing.Point(0, 3);
            this.labelPostOffice.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelPostOffice.Name = "labelPostOffice";
            this.labelPostOffice.Size = new System.Drawing.Size(62, 13);
            this.labelPostOffice.TabIndex = 0;
            this.labelPostOffice.Text = "Post Office:";
            // 
            // cbPostOffice
            // 
            this.cbPostOffice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPostOffice.FormattingEnabled = true;
            this.cbPostOffice.Location = new System.Drawing.Point(65, 0);
            this.cbPostOffice.Margin = new System.Windows.Forms.Padding(0);
            this.cbPostOffice.Name = "cbPostOffice";
            this.cbPostOffice.Size = new System.Drawing.Size(223, 21);
            this.cbPostOffice.TabIndex = 1;
            this.cbPostOffice.SelectedIndexChanged += new System.EventHandler(this.cbPostOfficeSelectedIndexChangedHandler);
            // 
            // labelActiveLogin
            // 
            this.labelActiveLogin.AutoSize = true;
            this.labelActiveLogin.Location = new System.Drawing.Point(304, 3);
            this.labelActiveLogin.Name = "labelActiveLogin";
            this.labelActiveLogin.Size = new System.Drawing.Size(65, 13);
            this.labelActiveLogin.TabIndex = 2;
            this.labelActiveLogin.Text = "Active login:";
            // 
            // cbLogin
            // 
            this.cbLogin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogin.FormattingEnabled = true;
            this.cbLogin.Location = new System.Drawing.Point(372, 0);
            this.cbLogin.Margin = new System.Windows.Forms.Padding(0);
            this.cbLogin.Name = "cbLogin";
            this.cbLogin.Size = new System.Drawing.Size(200, 21);
            this.cbLogin.TabIndex = 3;
            this.cbLogin.SelectedIndexChanged += new System.EventHandler(this.cbLoginSelectedIndexChangedHandler);
            // 
            // PoLoinsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbLogin);
            this.Controls.Add(this.labelActiveLogin);
            this.Controls.Add(this.cbPostOffice);
            this.Controls.Add(this.labelPostOffice);
            this.Name = "PoLoinsControl";
            this.Size = new System.Drawing.Size(582, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelPostOffice;
        private System.Windows.Forms.ComboBox cbPostOffice;
        private Label labelActiveLogin;
        private ComboBox cbLogin;
    }
}
