using System;
using System.Windows.Forms;

namespace Galvelin.Common.UI.WinForms.Controls.Entities
{
    /// <summary>
    /// Carries the dialog result of a child form shown by an MDI host.
    /// </summary>
    public class DialogResultArgs : EventArgs
    {
        public DialogResultArgs(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public DialogResult DialogResult { get; }
    }
}
