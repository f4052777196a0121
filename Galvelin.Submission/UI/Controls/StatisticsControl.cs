/*
 * Hosts a StatisticsControlView that fills the control and passes each public call to a
 * StatisticsPresenter built over that view. Initialize, Clear and SetData go straight to the
 * presenter, with SetData mapped to its Show, so this control keeps no state besides the
 * presenter.
 */
using System.Windows.Forms;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Controls
{
    /// <summary>
    /// The main window's statistics: a <see cref="StatisticsControlView"/> driven by its
    /// <see cref="StatisticsPresenter"/>.
    /// </summary>
    public class StatisticsControl : UserControl
    {
        private readonly StatisticsPresenter _presenter;

        public StatisticsControl()
        {
            var view = new StatisticsControlView { Name = "statisticsControlView", Dock = DockStyle.Fill };
            Controls.Add(view);
            // The view is added to Controls first, and the presenter is then built around that
            // same view instance.
            _presenter = new StatisticsPresenter(view);
        }

        public void Initialize(SubTransactionTypeEnum transactionType)
        {
            _presenter.Initialize(transactionType);
        }

        public void Clear()
        {
            _presenter.Clear();
        }

        public void SetData(object fileData, object summaryData)
        {
            _presenter.Show(fileData, summaryData);
        }
    }
}
