/*
 * Collects validation problems per file name and transaction type and exposes them as
 * UploadValidationErrorMessage items, with separate flags for errors and warnings. Entries come
 * from Add with a free-text description, from ReadErrors with a ValidationErrorsCollection, or
 * from the numbered helpers, most of which also carry the worksheet and column.
 */
namespace Galvelin.Submission.Repositories.Interfaces {
    using System.Collections.Generic;
    using Connect;

    public interface IValidationErrorsRepository {
        bool IsErrorsPresent { get; }
        bool IsWarningPresent { get; }
        IList<UploadValidationErrorMessage> Errors { get; }

        void Clear();
        bool CheckPresent(string fileName);
        bool ReadErrors(string fileName, string transactionType, ValidationErrorsCollection collection);
        void Add(string fileName, string transactionType, string errorDescription);

        #region Helper
        /// <summary>
        /// Attachment helpers exist at claim, activity and resubmission level. The Ext variants
        /// also take the attachment extension, except the resubmission one, whose arguments match
        /// 503.
        /// </summary>
        void AddClaimAttachment501(string excelFileName, string claimId, string attachmentFileName,
                string worksheet, string column);
        void AddActivityAttachment502(string excelFileName, string claimId, string activityId,
                string attachmentFileName, string worksheet, string column);
        void AddResubmissionAttachment503(string excelFileName, string claimId, string attachmentFileName, string worksheet, string column);
        void AddClaimAttachmentExt504(string excelFileName, string claimId, string attachmentFileName,
                string attachmentExtension, string worksheet, string column);
        void AddActivityAttachmentExt505(string excelFileName, string claimId, string activityId,
                string attachmentFileName, string attachmentExtension, string worksheet, string column);
        void AddResubmissionAttachmentExt506(string excelFileName, string claimId, string attachmentFileName, string worksheet, string column);
        /// <summary>
        /// 507 names the claim, worksheet, column and email value, while 508 takes only the Excel
        /// file name.
        /// </summary>
        void AddPatientEmail507(string excelFileName, string claimId, string worksheet, string column, string email);
        void AddPatientEmailWithoutVatTrn508(string excelFileName);
        #endregion
    }
}
