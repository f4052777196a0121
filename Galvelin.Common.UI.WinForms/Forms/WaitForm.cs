using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galvelin.Common.UI.WinForms
{
    /// <summary>
    /// Modal wait dialog shown while a task runs. It closes itself when the task ends and cannot
    /// be closed before; a null task closes it as soon as it is shown.
    /// </summary>
    public partial class WaitForm : Form
    {
        private readonly Task _task;

        public WaitForm(Task task, string message = null)
        {
            InitializeComponent();

            _task = task;
            if (message != null)
                lblMessage.Text = message;
        }

        private void OnShownHandler(object sender, EventArgs e)
        {
            if (_task == null)
            {
                Close();
                return;
            }

            // The continuation may run on a worker thread, so the close is marshalled back.
            _task.ContinueWith(task => BeginInvoke(new Action(Close)));
        }

        private void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            if (_task != null && !_task.IsCompleted)
                e.Cancel = true;
        }
    }
}
