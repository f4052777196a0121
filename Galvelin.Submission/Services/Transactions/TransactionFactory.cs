/*
 * Maps a sub-transaction type to a new manager for that type, giving each the same Excel file
 * manager and errors repository. Every call returns a fresh instance, and only the listed types
 * are accepted.
 */
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Transactions.TransactionTypes;
using System;

namespace Galvelin.Submission.Services.Transactions
{
    public class TransactionFactory : ITransactionFactory
    {
        public ITransactionManager GetTransactionManager(SubTransactionTypeEnum transactionType, IExcelFileManager excelFileInfo, IValidationErrorsRepository errors)
        {
            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    return new HaadClaimSubmission(excelFileInfo, errors);
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    return new HaadRemittanceAdvice(excelFileInfo, errors);
                case SubTransactionTypeEnum.DohPersonRegister:
                    return new HaadPersonRegister(excelFileInfo, errors);
                // PRIROTIA claims use their own manager but share the DoH XML generator and validator
                // in ValidationService.
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    return new HaadClaimSubmissionPrirotia(excelFileInfo, errors);
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    return new ObtatiaClaimSubmission(excelFileInfo, errors);
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    return new ObtatiaRemittanceAdvice(excelFileInfo, errors);
                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    return new ObtatiaMemberRegister(excelFileInfo, errors);
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    return new KsaEncounterSubmission(excelFileInfo, errors);
                default:
                    // An enum value without a case here fails at runtime, and the exception
                    // carries that value.
                    throw new ArgumentOutOfRangeException(nameof(transactionType), transactionType, null);
            }
        }
    }
}
