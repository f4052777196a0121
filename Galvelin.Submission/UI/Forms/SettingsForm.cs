/*
 * Shows the settings view in a fixed-size dialog that is sized to the view; the form itself holds
 * no presenter or state.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="SettingsView"/>, which saves the settings and closes this form itself.
    /// </summary>
    public class SettingsForm : Form
    {
        public SettingsForm()
        {
            Name = "SettingsForm";
            Text = "Settings";
            Icon = GlobalResources.GS;
            // With a fixed border and no maximize or minimize box, the dialog stays at the view's
            // size.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var view = new SettingsView { Name = "settingsView", Dock = DockStyle.Fill };
            ClientSize = view.Size;
            Controls.Add(view);
        }
    }
}
