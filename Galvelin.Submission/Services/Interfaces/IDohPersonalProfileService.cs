/*
 * Updates profiles from an Excel file name and its parsed transactions repository.
 */
namespace Galvelin.Submission.Services.Interfaces
{
    using Repositories.Interfaces;

    public interface IDohPersonalProfileService
    {
        void Update(string excelFileName, ITransactionsRepository transactionsRepository);
    }
}
