/*
 * Shows a MessageDialog in OK mode and in Yes/No mode through DialogDriver, presses a named
 * button, and checks that Show returns that button's result and that the form carries the given
 * title.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Enums;
using Galvelin.Common.UI.WinForms.Helpers;
using Xunit;

namespace Galvelin.Tests.CommonUI
{
    [Collection(DialogDriver.Collection)]
    public class MessageDialogTests
    {
        [Theory]
        [InlineData(MessageDialogButtonsEnum.Ok, "buttonOk", DialogResult.OK)]
        [InlineData(MessageDialogButtonsEnum.YesNo, "buttonNo", DialogResult.No)]
        public void ShowReturnsTheButtonPressed(MessageDialogButtonsEnum mode, string buttonName, DialogResult expected)
        {
            string title = null;

            var result = DialogDriver.Run(
                () => MessageDialog.Show("Upload the claims?", "Submission - Question", null, mode, SystemIcons.Question),
                "MessageDialogForm",
                form =>
                {
                    title = form.Text;
                    // buttonYes must be visible in Yes/No mode and hidden in OK mode.
                    Assert.Equal(mode == MessageDialogButtonsEnum.YesNo, form.Find<Button>("buttonYes").Visible);
                    form.Find<Button>(buttonName).PerformClick();
                });

            Assert.Equal(expected, result);
            Assert.Equal("Submission - Question", title);
        }
    }
}
