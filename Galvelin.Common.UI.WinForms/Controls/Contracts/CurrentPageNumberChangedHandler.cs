/*
 * Parameterless notification raised by IPaginationView when its current page number changes.
 */
namespace Galvelin.Common.UI.WinForms.Controls.Contracts
{
    public delegate void CurrentPageNumberChangedHandler();
}
