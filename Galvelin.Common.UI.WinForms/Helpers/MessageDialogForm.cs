/*
 * The constructor sets the title, window icon, side picture and text at once, but the choice
 * between OK and the Yes/No pair waits for the Load event, which runs before the form first
 * appears. Each mode method shows only its own buttons and binds Enter and Escape to them. Every
 * button carries a DialogResult, so a press closes the form with that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Controls.Contracts;
using Galvelin.Common.UI.WinForms.Enums;

namespace Galvelin.Common.UI.WinForms.Helpers
{
    /// <summary>
    /// The dialog behind MessageDialog: the header is the title, the header icon the window icon,
    /// and the icon is drawn beside the message. The pressed button is the dialog result.
    /// </summary>
    internal partial class MessageDialogForm : Form, IMessageDialogView
    {
        public MessageDialogForm(string message, string header, Icon headerIcon, MessageDialogButtonsEnum mode, Icon icon)
        {
            InitializeComponent();

            Text = header;
            if (headerIcon != null)
                base.Icon = headerIcon;
            else
                ShowIcon = false;

            ((IMessageDialogView)this).Icon = icon;
            Message = message;

            Load += (sender, e) =>
            {
                if (mode == MessageDialogButtonsEnum.YesNo)
                    SetModeYesNo();
                else
                    SetModeOk();
            };
        }

        #region IMessageDialogView Members

        /// <summary>
        /// Implemented explicitly so it does not clash with the inherited Form.Icon; a null icon
        /// hides the picture box.
        /// </summary>
        Icon IMessageDialogView.Icon
        {
            set
            {
                pictureBoxIcon.Image = value?.ToBitmap();
                pictureBoxIcon.Visible = value != null;
            }
        }

        public string Message
        {
            set => lblMessage.Text = value;
        }

        public void SetModeOk()
        {
            buttonOk.Visible = true;
            buttonYes.Visible = false;
            buttonNo.Visible = false;
            AcceptButton = buttonOk;
            // Escape also answers OK, since it is the only button shown.
            CancelButton = buttonOk;
        }

        public void SetModeYesNo()
        {
            buttonOk.Visible = false;
            buttonYes.Visible = true;
            buttonNo.Visible = true;
            AcceptButton = buttonYes;
            // Escape answers No.
            CancelButton = buttonNo;
        }

        #endregion
    }
}
