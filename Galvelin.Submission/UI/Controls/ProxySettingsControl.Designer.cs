using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galvelin.Submission.UI.Controls
{
    public partial class ProxySettingsControl : UserControl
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
            this.gbProxyServer = new System.Windows.Forms.GroupBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.cbUseProxy = new System.Windows.Forms.CheckBox();
            this.gbProxyServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbProxyServer
            // 
            this.gbProxyServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbProxyServer.Controls.Add(this.tbPassword);
            this.gbProxyServer.Controls.Add(this.tbUserName);
            this.gbProxyServer.Controls.Add(this.labelPassword);
            this.gbProxyServer.Controls.Add(this.labelUserName);
            this.gbProxyServer.Controls.Add(this.tbPort);
            this.gbProxyServer.Controls.Add(this.labelPort);
            this.gbProxyServer.Controls.Add(this.tbAddress);
            this.gbProxyServer.Controls.Add(this.labelAddress);
            this.gbProxyServer.Location = new System.Drawing.Point(24, 42);
            this.gbProxyServer.Margin = new System.Windows.Forms.Padding(24, 6, 24, 18);
            this.gbProxyServer.Name = "gbProxyServer";
            this.gbProxyServer.Size = new System.Drawing.Size(389, 146);
            this.gbProxyServer.TabIndex = 3;
            this.gbProxyServer.TabStop = false;
            this.gbProxyServer.Text = "Proxy Server";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(96, 105);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(130, 20);
            this.tbPassword.TabIndex = 7;
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(96, 79);
            this.tbUserName.Margin = new System.Windows.Forms.Padding(3, 24, 3, 3);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(130, 20);
            this.tbUserName.TabIndex = 6;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(27, 108);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 5;
            this.labelPassword.Text = "Password:";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(27, 82);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(63, 13);
            this.labelUserName.TabIndex = 4;
            this.labelUserName.Text = "User Name:";
            // 
            // tbPort
            // 
            this.tbPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPort.Location = new System.Drawing.Point(283, 32);
            this.tbPort.Margin = new System.Windows.Forms.Padding(3, 3, 24, 3);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(79, 20);
            this.tbPort.TabIndex = 3;
            this.tbPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PortKeyPressHandler);
            // 
            // labelPort
            // 
            this.labelPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(248, 35);
            this.labelPort.Margin = new System.Windows.Forms.Padding(24, 0, 3, 0);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(29, 13);
            this.labelPort.TabIndex = 2;
            this.labelPort.Text = "Port:";
            // 
            // tbAddress
            // 
            this.tbAddress.Location = new System.Drawing.Point(96, 32);
            this.tbAddress.Margin = new System.Windows.Forms.Padding(3, 16, 3, 3);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(130, 20);
            this.tbAddress.TabIndex = 1;
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(27, 35);
            this.labelAddress.Margin = new System.Windows.Forms.Padding(24, 0, 3, 0);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(48, 13);
            this.labelAddress.TabIndex = 0;
            this.labelAddress.Text = "Address:";
            // 
            // cbUseProxy
            // 
            this.cbUseProxy.AutoSize = true;
            this.cbUseProxy.Location = new System.Drawing.Point(24, 16);
            this.cbUseProxy.Margin = new System.Windows.Forms.Padding(24, 16, 3, 3);
            this.cbUseProxy.Name = "cbUseProxy";
            this.cbUseProxy.Size = new System.Drawing.Size(167, 17);
            this.cbUseProxy.TabIndex = 2;
            this.cbUseProxy.Text = "User proxy for Internet access";
            this.cbUseProxy.UseVisualStyleBackColor = true;
            this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
            // 
            // ProxySettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbProxyServer);
            this.Controls.Add(this.cbUseProxy);
            this.Name = "ProxySettingsControl";
            this.Size = new System.Drawing.Size(437, 206);
            this.gbProxyServer.ResumeLayout(false);
            this.gbProxyServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox gbProxyServer;
        private TextBox tbPassword;
        private TextBox tbUserName;
        private Label labelPassword;
        private Label labelUserName;
        private TextBox tbPort;
        private Label labelPort;
        private TextBox tbAddress;
        private Label labelAddress;
        private CheckBox cbUseProxy;
    }
}
