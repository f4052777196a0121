/*
 * Passive view for the connection string editor. It exposes the edited text, the result and the
 * status, and raises InitializeEditor on load and UpdateEditText on each text change, so
 * subscribers hold the logic. Marking works by selecting ranges of the rich text box and
 * recolouring them, then putting the user's selection back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    /// <summary>
    /// Free-text connection string editor: the parsed result and the status are shown below the
    /// text, and the fragment an error names is marked in red.
    /// </summary>
    internal partial class ConnectionStringEditorView : UserControl, IConnectionStringEditorView
    {
        public ConnectionStringEditorView()
        {
            InitializeComponent();
        }

        #region IConnectionStringEditorView Members

        public event UpdateVoidHandler InitializeEditor;
        public event UpdateVoidHandler UpdateEditText;

        public string EditableText
        {
            get => rtbEditor.Text;
            set => rtbEditor.Text = value;
        }

        public string ResultText
        {
            set => txtResult.Text = value;
        }

        public string StatusText
        {
            set => lblStatus.Text = value;
        }

        /// <summary>
        /// Marks every occurrence of the fragment, case-insensitively; earlier marks are cleared.
        /// </summary>
        public void EditorMarkString(string subString)
        {
            EditorUnMarkStrings();

            var text = rtbEditor.Text;
            KeepSelection(() =>
            {
                // Each search resumes just past the previous match, so overlapping matches are
                // skipped: "aa" in "aaa" marks only index 0. The length check stops an empty
                // fragment, which IndexOf would find at the same index forever.
                for (var index = text.IndexOf(subString, StringComparison.OrdinalIgnoreCase);
                     index >= 0 && subString.Length > 0;
                     index = text.IndexOf(subString, index + subString.Length, StringComparison.OrdinalIgnoreCase))
                {
                    rtbEditor.Select(index, subString.Length);
                    rtbEditor.SelectionColor = Color.Red;
                }
            });
        }

        public void EditorUnMarkStrings()
        {
            KeepSelection(() =>
            {
                rtbEditor.SelectAll();
                rtbEditor.SelectionColor = rtbEditor.ForeColor;
            });
        }

        #endregion

        /// <summary>
        /// Select moves the user's caret, so the start and length are saved and restored around the
        /// action, and typing continues where it was.
        /// </summary>
        private void KeepSelection(Action action)
        {
            var selectionStart = rtbEditor.SelectionStart;
            var selectionLength = rtbEditor.SelectionLength;

            action();

            rtbEditor.Select(selectionStart, selectionLength);
        }

        private void OnLoadHandler(object sender, EventArgs e)
        {
            // The designer loads the control too, and returning here keeps InitializeEditor from
            // firing at design time.
            if (DesignMode)
                return;

            InitializeEditor?.Invoke();
        }

        private void OnEditorTextChangedHandler(object sender, EventArgs e)
        {
            UpdateEditText?.Invoke();
        }
    }
}
