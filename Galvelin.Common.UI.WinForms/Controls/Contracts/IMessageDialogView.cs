/*
 * Message dialog view contract: write-only icon and message, a Load event, and switches between OK
 * and Yes/No buttons.
 */
using System;
using System.Drawing;

namespace Galvelin.Common.UI.WinForms.Controls.Contracts
{
    public interface IMessageDialogView
    {
        Icon Icon { set; }

        string Message { set; }

        event EventHandler Load;

        void SetModeOk();

        void SetModeYesNo();
    }
}
