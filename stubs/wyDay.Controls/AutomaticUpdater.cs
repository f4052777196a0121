// Stand-in for wyDay's AutomaticUpdater control (not served on NuGet): the members MainView calls. There is
// no update server here: a check finds no update and the control says so; it never closes the program to
// install anything.
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    /// <summary>The step the updater is on; a check may start only on Nothing.</summary>
    public enum UpdateStepOn
    {
        Nothing,
        Checking
    }

    public class AutomaticUpdater : Control
    {
        public AutomaticUpdater()
        {
            Visible = false;
        }

        /// <summary>True only while the program closes to install an update; never here.</summary>
        public bool ClosingForInstall { get; private set; }

        public UpdateStepOn UpdateStepOn { get; private set; }

        /// <summary>Extra arguments (such as a proxy) for the updater process.</summary>
        public string wyUpdateCommandline { get; set; }

        /// <summary>Checks for an update and reports that there is none.</summary>
        public void ForceCheckForUpdate()
        {
            UpdateStepOn = UpdateStepOn.Checking;
            Text = "No update available";
            UpdateStepOn = UpdateStepOn.Nothing;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
    }
}
