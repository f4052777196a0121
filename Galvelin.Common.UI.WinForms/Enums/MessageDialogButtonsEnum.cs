/*
 * Two button sets for a message dialog, Ok and YesNo, parallel to SetModeOk and SetModeYesNo on
 * IMessageDialogView.
 */
namespace Galvelin.Common.UI.WinForms.Enums
{
    public enum MessageDialogButtonsEnum
    {
        Ok,
        YesNo
    }
}
