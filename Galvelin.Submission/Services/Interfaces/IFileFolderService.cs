/*
 * Folder handling for a run: remembers and returns the last opened directory, opens the log or an
 * output directory, builds, creates and removes output directories, and saves transactions with
 * validation errors.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Repositories.Interfaces;

    public interface IFileFolderService {
        void RememberLastOpenedDirectory(string fileName);
        
        string GetLastOpenDirectory();
        bool OpenLogDirectory();
        bool OpenDirectory(string outputDirectory);
        string GetOutputDirectory(string fileName);
        void RemoveOutputDirectory(string outputDirectory);
        void CreateOutputDirectory(string outputDirectory);

        void SaveTransactions(ITransactionsRepository transactionsRepository, IValidationErrorsRepository validationErrors);
    }
}
