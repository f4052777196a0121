/*
 * Shared parameterless handler type used for view events and ITransactionService.Completed.
 */
namespace Galvelin.Submission.UI.Views {
    public delegate void SubmissionVoidHandler();
}
