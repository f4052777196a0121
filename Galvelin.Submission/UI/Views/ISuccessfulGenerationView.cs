/*
 * Success dialog that raises warning and open-folder events and takes a message and an upload
 * enable flag.
 */
namespace Galvelin.Submission.UI.Views {
    public interface ISuccessfulGenerationView {
        event SubmissionVoidHandler OnValidationWarnings;
        event SubmissionVoidHandler OnOpenOutputFolder;

        string Message { set; }
        bool IsWarningsVisible { get; set; }
        bool IsUploadEnable { set; }
    }
}
