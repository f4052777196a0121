/*
 * Parameterless notification raised by IPaginationView when the current page changes.
 */
namespace Galvelin.Submission.UI.Views {
    public delegate void CurrentPageNumberChangedHandler();
}
