/*
 * Builds a fixed-size completion dialog that is also the view for a SuccessfulGenerationPresenter.
 * Its two links raise OnOpenOutputFolder and OnValidationWarnings. Message, IsUploadEnable and
 * IsWarningsVisible are the properties the presenter can set. The constructor shows the warnings
 * link only when a warnings handler is passed and enables Upload from isUploadEnable. It then
 * creates the presenter with both handlers. Upload returns DialogResult.OK and Close returns
 * DialogResult.Cancel, so the caller reads the user's choice from ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Reports a successful generation. Its links open the output folder and, when a warnings
    /// handler is given, the validation warnings; Upload closes it with DialogResult.OK.
    /// </summary>
    public class SuccessfulGenerationForm : Form, ISuccessfulGenerationView
    {
        private readonly Label _labelMessage;
        private readonly LinkLabel _linkValidationWarnings;
        private readonly Button _buttonUpload;
        private readonly SuccessfulGenerationPresenter _presenter;
        /// <summary>
        /// Backs IsWarningsVisible so that it returns the value last set rather than the link's own
        /// Visible.
        /// </summary>
        private bool _isWarningsVisible;

        /// <summary>
        /// Raised only by the link clicks below; with no subscriber, a click does nothing.
        /// </summary>
        public event SubmissionVoidHandler OnValidationWarnings;
        public event SubmissionVoidHandler OnOpenOutputFolder;

        public SuccessfulGenerationForm(SubTransactionTypeEnum transactionType, IAppSettings appSettings,
            bool isUploadEnable, bool isMessageSingularForm,
            SubmissionVoidHandler openOutputFolder, SubmissionVoidHandler validationWarnings)
        {
            Name = "SuccessfulGenerationForm";
            Text = "Generation Completed";
            Icon = GlobalResources.GS;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 130);

            _labelMessage = new Label { Name = "labelMessage", Location = new Point(16, 16), Size = new Size(428, 40) };

            var linkOpenOutputFolder = new LinkLabel
            {
                Name = "linkOpenOutputFolder",
                Text = "Open Output folder",
                AutoSize = true,
                Location = new Point(16, 64)
            };
            // Null-conditional invoke: clicking the link before anything subscribes is harmless.
            linkOpenOutputFolder.LinkClicked += (sender, e) => OnOpenOutputFolder?.Invoke();

            _linkValidationWarnings = new LinkLabel
            {
                Name = "linkValidationWarnings",
                Text = "Show validation warnings",
                AutoSize = true,
                Location = new Point(150, 64)
            };
            // Raises the event regardless of the value passed as validationWarnings; the link is
            // simply hidden when that value was null.
            _linkValidationWarnings.LinkClicked += (sender, e) => OnValidationWarnings?.Invoke();

            _buttonUpload = new Button
            {
                Name = "buttonUpload",
                Text = "&Upload",
                DialogResult = DialogResult.OK,
                Location = new Point(288, 95),
                Size = new Size(75, 23)
            };
            // Close returns DialogResult.Cancel, which tells the caller not to upload.
            var buttonClose = new Button
            {
                Name = "buttonClose",
                Text = "Close",
                DialogResult = DialogResult.Cancel,
                Location = new Point(369, 95),
                Size = new Size(75, 23)
            };

            Controls.Add(_labelMessage);
            Controls.Add(linkOpenOutputFolder);
            Controls.Add(_linkValidationWarnings);
            Controls.Add(_buttonUpload);
            Controls.Add(buttonClose);
            // Close is both the accept and the cancel button, so Enter and Esc both return Cancel;
            // only a click on Upload returns OK.
            AcceptButton = buttonClose;
            CancelButton = buttonClose;

            // The warnings link appears only when a warnings handler was supplied.
            IsWarningsVisible = validationWarnings != null;
            IsUploadEnable = isUploadEnable;
            // The presenter is created last, after every control and property it may touch exists,
            // and it receives this form as its view.
            _presenter = new SuccessfulGenerationPresenter(this, transactionType, appSettings,
                isMessageSingularForm, openOutputFolder, validationWarnings);
        }

        /// <summary>
        /// Write-only: the text goes straight to the label and cannot be read back.
        /// </summary>
        public string Message
        {
            set => _labelMessage.Text = value;
        }

        /// <summary>
        /// Kept apart from the link's Visible, which reads false until the form is shown.
        /// </summary>
        public bool IsWarningsVisible
        {
            get => _isWarningsVisible;
            // One chained assignment sets the field and the link's Visible to the same value.
            set => _linkValidationWarnings.Visible = _isWarningsVisible = value;
        }

        public bool IsUploadEnable
        {
            // Write-only; setting false greys out Upload, so the dialog can then return only
            // Cancel.
            set => _buttonUpload.Enabled = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
