/*
 * Pager that reports current and previous page numbers and accepts a page count.
 */
namespace Galvelin.Submission.UI.Views {
    public interface IPaginationView {
        event CurrentPageNumberChangedHandler CurrentPageNumberChanged;

        int CurrentPageNumber { get; }

        int PreviousPageNumber { get; }

        int PagesCount { set; }
    }
}
