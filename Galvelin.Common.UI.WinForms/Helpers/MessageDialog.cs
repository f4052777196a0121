/*
 * Shows modal message boxes through MessageDialogForm, taking window titles and a header icon from
 * static state set by Init. Each Show*Message wrapper only picks a default header, a button set
 * and a system icon, then calls Show. Call Init before showing dialogs; otherwise _applicationName
 * and _applicationIcon stay null, titles are the bare header and no header icon is passed.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms.Enums;

namespace Galvelin.Common.UI.WinForms.Helpers
{
    public static class MessageDialog
    {
        private static string? _applicationName;
        private static Icon? _applicationIcon;

        /// <summary>
        /// Calling Init again overwrites both values, and any omitted argument resets its value to
        /// null.
        /// </summary>
        public static void Init(string? applicationName = null, Icon? applicationIcon = null)
        {
            _applicationName = applicationName;
            _applicationIcon = applicationIcon;
        }

        public static DialogResult ShowInfoMessage(string? message, string? header = "Info")
        {
            // Title example: after Init("Ledger"), ShowInfoMessage("Saved") gets the title "Ledger
            // - Info"; when _applicationName.IsNullOrEmpty() is true, the header is used
            // unchanged.
            return Show(message,
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.Ok,
                       SystemIcons.Information);
        }

        public static DialogResult ShowQuestionMessage(string? message, string? header = "Question")
        {
            return Show(message,
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.YesNo,
                       SystemIcons.Question);
        }

        public static DialogResult ShowWarningMessage(string? message, string? header = "Warning")
        {
            return Show(message,
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.Ok,
                       SystemIcons.Warning);
        }

        public static DialogResult ShowErrorMessage(string? message, string? header = "Error")
        {
            return Show(message,
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.Ok,
                       SystemIcons.Error);
        }

        public static DialogResult ShowUnexpectedErrorMessage(string? message = null, string? header = "Unexpected Error Message")
        {
            // The ?? applies to the whole concatenated default text, because + binds tighter; an
            // empty string is not null, so it is shown as is.
            return Show(message ?? "Unexpected error occurred during last operation. Please refer to application log for more information. " +
                       $"{System.Environment.NewLine}{System.Environment.NewLine}Sorry for the inconvenience.",
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.Ok,
                       SystemIcons.Error);
        }

        public static DialogResult ShowErrorQuestionMessage(string? message, string? header)
        {
            // Header has no default here, so a null header after Init("Ledger") yields the title
            // "Ledger - ".
            return Show(message,
                       _applicationName.IsNullOrEmpty() ? header : $"{_applicationName} - {header}",
                       _applicationIcon,
                       MessageDialogButtonsEnum.YesNo,
                       SystemIcons.Error);
        }

        public static DialogResult Show(string? message, string? header, Icon? headerIcon, MessageDialogButtonsEnum mode, Icon? icon)
        {
            // ShowDialog blocks until the user closes the form, and the using then disposes it;
            // the DialogResult is what every wrapper returns.
            using var form = new MessageDialogForm(message, header, headerIcon, mode, icon);
            return form.ShowDialog();
        }
    }
}
