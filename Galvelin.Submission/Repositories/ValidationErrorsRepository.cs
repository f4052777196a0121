/*
 * Accumulates upload validation messages in one shared list, each tagged with a file name, a
 * transaction type, a title-cased error type and, where known, a rule id and the worksheet cell it
 * concerns. Entries come from free-text errors through Add, from a ValidationErrorsCollection
 * copied by ReadErrors, and from the attachment and patient-email checks numbered 501 to 508.
 * IsErrorsPresent, IsWarningPresent and CheckPresent query that list, and Clear empties it and
 * re-arms the one-time 508 message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Connect.Services;
using Humanizer;

namespace Galvelin.Submission.Repositories
{
    public class ValidationErrorsRepository : IValidationErrorsRepository
    {
        public IList<UploadValidationErrorMessage> Errors { get; } = new List<UploadValidationErrorMessage>();

        #region Errors
        
        /// <summary>
        /// Both sides are upper-cased, so the title-cased "Error" stored by the adders matches the
        /// enum name regardless of case; every entry needs a non-null ErrorType because ToUpper is
        /// called on it.
        /// </summary>
        public bool IsErrorsPresent => Errors.Any(x => x.ErrorType.ToUpper() == ErrorTypeEnum.Error.ToString().ToUpper());

        /// <summary>
        /// Same test for warnings, with the enum name upper-cased through Humanizer instead of
        /// ToUpper.
        /// </summary>
        public bool IsWarningPresent => Errors.Any(x => x.ErrorType.ToUpper() == ErrorTypeEnum.Warning.ToString().Transform(To.UpperCase));

        #endregion

        #region Methods
        
        // By default is false
        private bool _isVatTpaErrorPresent;

        /// <summary>
        /// Resets the 508 flag together with the list, so after Clear the next
        /// AddPatientEmailWithoutVatTrn508 call adds its message again.
        /// </summary>
        public void Clear()
        {
            _isVatTpaErrorPresent = false;
            Errors.Clear();
        }

        /// <summary>
        /// Reports whether any entry belongs to the given file, comparing names without extensions;
        /// an empty list returns false at once.
        /// </summary>
        public bool CheckPresent(string fileName)
        {
            if (Errors.Count == 0)
            {
                return false;
            }

            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            // The comparison is ordinal and case-sensitive on the stripped names: "claims.xlsx"
            // matches an entry for "claims.xml", but not one for "Claims.xlsx".
            return Errors.FirstOrDefault(x => System.IO.Path.GetFileNameWithoutExtension(x.FileName) == fileName) != null;
        }

        // Error General
        public void Add(string fileName, string transactionType, string errorDescription)
        {
            // Adds a general error with no rule id or cell reference; lower-casing then
            // title-casing turns the enum name "Error" into "Error".
            Errors.Add(
                new UploadValidationErrorMessage
                {
                    FileName = fileName,
                    TransactionType = transactionType,
                    ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                    ErrorDescription = errorDescription
                });
        }

        /// <summary>
        /// Copies every entry of the collection into the list under the given file name and
        /// transaction type, and returns whether anything was copied.
        /// </summary>
        public bool ReadErrors(string fileName, string transactionType, ValidationErrorsCollection collection)
        {
            // A null collection, a null error list and an empty error list all return false and
            // add nothing.
            if (collection == null || collection.ValidationErrors == null || collection.ValidationErrors.Count == 0)
            {
                return false;
            }

            foreach (var error in collection.ValidationErrors)
            {
                // Property values become strings with null kept as null, the error type is
                // lower-cased then title-cased as elsewhere, and the source Title is stored as
                // AdditionalReference.
                Errors.Add(new UploadValidationErrorMessage
                {
                    FileName = fileName,
                    TransactionType = transactionType,
                    ErrorType = error.ErrorType.ToString().Transform(To.LowerCase, To.TitleCase),
                    ValidationRuleId = error.ValidationRuleId,

                    OwnerObjectName = error.OwnerObjectName,
                    OwnerObjectPropertyName = error.OwnerObjectPropertyName,
                    OwnerObjectPropertyValue = error.OwnerObjectPropertyValue?.ToString(),

                    ReferenceObjectName = error.ReferenceObjectName,
                    ReferenceObjectPropertyName = error.ReferenceObjectPropertyName,
                    ReferenceObjectPropertyValue = error.ReferenceObjectPropertyValue?.ToString(),
                    
                    AdditionalReference = error.Title,

                    ErrorDescription = error.ErrorDescription
                });
            }

            return true;
        }

        // Error 501
        public void AddClaimAttachment501(string excelFileName, string claimId, string attachmentFileName, string worksheet, string column)
        {
            // Rules 501 to 507 share one shape: Claims transaction type, error type "Error", the
            // rule id as a string, and the worksheet, column and offending value in the owner
            // fields so the entry points at one cell. Each call adds a new entry, with no
            // duplicate check.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "501",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Attachment File name '{attachmentFileName}' does not exist. " +
                                   $"Reference: Claim.ID = '{claimId}', Worksheet: Claims, Column: {column}."
            });
        }

        // Error 502
        public void AddActivityAttachment502(string excelFileName, string claimId, string activityId, string attachmentFileName, string worksheet, string column)
        {
            // The description names the Activities worksheet literally and identifies the row by
            // claim and activity id; OwnerObjectName still takes the worksheet argument.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "502",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Attachment File name '{attachmentFileName}' does not exist. " +
                                   $"Reference: Claim.ID = '{claimId}', Activity.ID = '{activityId}', " +
                                   $"Worksheet: Activities, Column: {column}."
            });
        }

        // Error 503
        public void AddResubmissionAttachment503(string excelFileName, string claimId, string attachmentFileName, string worksheet, string column)
        {
            // The description always says Column: Resubmission Attachment, whatever column is
            // passed; the column argument only reaches OwnerObjectPropertyName.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "503",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Resubmission Attachment File name '{attachmentFileName}' does not exist. " +
                                   $"Reference: Claim.ID = '{claimId}', Worksheet: Claims, Column: Resubmission Attachment."
            });
        }

        // Error 504
        public void AddClaimAttachmentExt504(string excelFileName, string claimId, string attachmentFileName, string attachmentExtension, string worksheet, string column)
        {
            // The extension is only quoted in the description; OwnerObjectPropertyValue holds the
            // full attachment file name.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "504",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Attachment File name '{attachmentFileName}' has unsupported extension {attachmentExtension}. " +
                                   $"Galvelin Submission supports only PDF, JPG and JPEG files. " +
                                   $"Reference: Claim.ID = '{claimId}', Worksheet: Claims, Column: {column}."
            });
        }

        // Error 505
        public void AddActivityAttachmentExt505(string excelFileName, string claimId, string activityId, string attachmentFileName, string attachmentExtension, string worksheet, string column)
        {
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "505",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Attachment File name '{attachmentFileName}' has unsupported extension {attachmentExtension}. " +
                                   $"Galvelin Submission supports only PDF, JPG and JPEG files. " +
                                   $"Reference: Claim.ID = '{claimId}', Activity.ID = '{activityId}', " +
                                   $"Worksheet: Activities, Column: {column}."
            });
        }

        // Error 506
        public void AddResubmissionAttachmentExt506(string excelFileName, string claimId, string attachmentFileName, string worksheet, string column)
        {
            // Takes no extension argument, so the description reports a wrong extension without
            // naming it.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "506",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = attachmentFileName,

                ErrorDescription = $"Resubmission Attachment File name '{attachmentFileName}' has wrong extension. " +
                                   $"Only PDF files may be used for Resubmission Attachment. " +
                                   $"Reference: Claim.ID = '{claimId}', Worksheet: Claims, Column: Resubmission Attachment."
            });
        }

        // Error 507
        public void AddPatientEmail507(string excelFileName, string claimId, string worksheet, string column, string email)
        {
            // Unlike the attachment rules, the description takes its worksheet name from the
            // argument rather than a fixed one, and the owner value is the email itself.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "507",

                OwnerObjectName = worksheet,
                OwnerObjectPropertyName = column,
                OwnerObjectPropertyValue = email,

                ErrorDescription =$"Patient Email '{email}' has the wrong email format. " +
                                  $"Reference: Claim.ID = '{claimId}', Worksheet: {worksheet}, Column: {column}."
            });
        }

        // Error 508
        public void AddPatientEmailWithoutVatTrn508(string excelFileName)
        {
            // The 508 message concerns the whole file rather than a row, so it is added at most
            // once between calls to Clear; later calls return here.
            if (_isVatTpaErrorPresent)
            {
                return;
            }

            // The owner fields point at Settings and VAT TRN with a null value, and the given file
            // name is recorded as the source.
            Errors.Add(new UploadValidationErrorMessage
            {
                FileName = excelFileName,
                TransactionType = TransactionTypeEnumExtensions.ToTransactionTypeAsString(TransactionTypeEnum.Claims),
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ValidationRuleId = "508",

                OwnerObjectName = "Settings",
                OwnerObjectPropertyName = "VAT TRN",
                OwnerObjectPropertyValue = null,

                ErrorDescription = "Your Excel file contains patient emails for sending Electronic Medical Invoice. " +
                                   "Please provide your organization VAT Tax Registration Number in the Settings."
            });

            // The flag is set only after the message is added, so the first call after
            // construction or Clear always adds it.
            _isVatTpaErrorPresent = true;
        }

        #endregion
    }
}
