/*
 * Parameterless void callback that the wizard views raise to have the presenter sync data.
 */
namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    internal delegate void UpdateVoidHandler();
}
