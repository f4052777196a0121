using System.Threading.Tasks;

namespace Galvelin.Common.UI.WinForms
{
    /// <summary>
    /// Modal progress dialog that stays up until the task ends; a null task closes it at once.
    /// </summary>
    public class ProgressPanelForm : WaitForm
    {
        public ProgressPanelForm(Task task) : base(task, "Processing, please wait...")
        {
            Text = "In progress";
        }
    }
}
