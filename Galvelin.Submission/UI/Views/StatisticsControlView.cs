/*
 * Builds the tabbed file and summary grids, then titles the files tab from one of two resource
 * sets chosen by an application setting.
 */
using System.Windows.Forms;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.UI.Views
{
    public partial class StatisticsControlView : UserControl, IStatisticsView
    {
        public StatisticsControlView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the tab page and sets its designer
            // caption.
            if (Settings.Default.IsKsaVersion) {
                this.tabPageFiles.Text = KsaGuiResources.StatisticPageFiles;
            } else {
                this.tabPageFiles.Text = HaadGuiResources.StatisticPageFiles;
            }
        }
    }
}
