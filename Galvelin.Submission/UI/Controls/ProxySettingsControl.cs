/*
 * Edits proxy settings: a use-proxy check box enables or disables the server group. The properties
 * read and write the text boxes directly, and every getter except UseProxy trims the text.
 */
using System;
using System.Windows.Forms;

namespace Galvelin.Submission.UI.Controls
{
    public partial class ProxySettingsControl : UserControl
    {
        public bool UseProxy
        {
            set
            {
                cbUseProxy.Checked = value;
                // Enabled is set here because CheckedChanged does not fire when the assigned value
                // matches the current state.
                gbProxyServer.Enabled = cbUseProxy.Checked;
            }
            get { return cbUseProxy.Checked; }
        }
        public string Address
        {
            set { tbAddress.Text = value; }
            get { return tbAddress.Text.Trim(); }
        }
        public int? Port
        {
            set { tbPort.Text = value.ToString(); }
            // A null value writes an empty string, because a nullable int without a value formats
            // as empty. On reading, empty or whitespace text gives null.
            get { return string.IsNullOrEmpty(tbPort.Text.Trim()) ? null : (int?)int.Parse(tbPort.Text.Trim()); }
        }
        public string UserName
        {
            set { tbUserName.Text = value; }
            get { return tbUserName.Text.Trim(); }
        }
        public string Password
        {
            set { tbPassword.Text = value; }
            get { return tbPassword.Text.Trim(); }
        }
        public ProxySettingsControl()
        {
            InitializeComponent();
        }

        private void PortKeyPressHandler(object sender, KeyPressEventArgs e)
        {
            // Only numeric characters and backspace (0x08) are accepted. Other keystrokes are
            // marked handled, so they never reach the text box.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 0x08)
            {
                e.Handled = true;
            }
        }

        private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            gbProxyServer.Enabled = cbUseProxy.Checked;
        }
    }
}
