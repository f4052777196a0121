/*
 * Parameterless callback returning bool; the wizard presenter uses it to report whether an action
 * went ahead.
 */
namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    internal delegate bool UpdateBoolHandler();
}
