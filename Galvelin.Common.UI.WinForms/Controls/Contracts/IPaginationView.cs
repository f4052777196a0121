/*
 * Pagination view: it reports current and previous page numbers, accepts the page count, and
 * signals page changes.
 */
namespace Galvelin.Common.UI.WinForms.Controls.Contracts
{
    public interface IPaginationView
    {
        event CurrentPageNumberChangedHandler CurrentPageNumberChanged;

        int CurrentPageNumber { get; }

        int PreviousPageNumber { get; }

        int PagesCount { set; }
    }
}
