/*
 * Shows a fixed message dialog with a single OK button; it has no presenter, inputs or state.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Tells the user that the selected workbook's transaction type was not recognised, so the
    /// type has to be chosen by hand in the main window.
    /// </summary>
    public class UnableToRecognizeTransactionTypeForm : Form
    {
        public UnableToRecognizeTransactionTypeForm()
        {
            Name = "UnableToRecognizeTransactionTypeForm";
            Text = "Unable to Recognize Transaction Type";
            Icon = GlobalResources.GS;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The fixed size fits the 48-pixel-high label for its two lines and the button row
            // beneath it.
            ClientSize = new Size(440, 110);

            var labelMessage = new Label
            {
                Name = "labelMessage",
                Location = new Point(16, 16),
                Size = new Size(408, 48),
                Text = "The transaction type of the selected Excel file is not recognized.\r\n" +
                       "Please select the validation rules and the transaction type manually."
            };

            var buttonOk = new Button
            {
                Name = "buttonOk",
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(349, 74),
                Size = new Size(75, 23)
            };

            Controls.Add(labelMessage);
            Controls.Add(buttonOk);
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
        }
    }
}
