/*
 * Contract for an MDI host: it exposes its Form and shows a child form as a dialog, with an
 * optional result handler.
 */
using System;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Controls.Entities;

namespace Galvelin.Common.UI.WinForms.Controls.Contracts
{
    public interface IMdiForm
    {
        void ShowMdiChildFormAsDialog(Form childForm, EventHandler<DialogResultArgs> dialogResultReturningHandler = null);

        Form MdiForm { get; }
    }
}
