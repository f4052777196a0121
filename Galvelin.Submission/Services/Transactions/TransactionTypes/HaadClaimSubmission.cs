/*
 * Turns a claims workbook into DOH claim submission transactions and builds a summary table from
 * parsed transactions. Parse runs a fixed order of steps. Claim rows create the transactions and
 * their root objects first. Diagnosis, activity and optional observation rows are then attached to
 * those claims by claim id through TransactionHelper. The result is merged and normalized. The
 * file name, parent directory and id tables are set at the start of Parse and read by every later
 * step. The observation and electronic invoice managers collect data row by row and only apply it
 * to the root objects during normalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GemBox.Spreadsheet;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect.Services;
using Galvelin.Submission.Entities.Excel;


namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    /// <summary>
    /// Claim submission parser built on TransactionManager, whose inherited FileInfo, Errors and
    /// SettingsService supply worksheet access, validation error collection and settings for every
    /// step below.
    /// </summary>
    public class HaadClaimSubmission : TransactionManager
    {
        #region Properties and Constructors

        /// <summary>
        /// Collects claim-level observations and attachments keyed by claim id while rows are
        /// parsed; NormalizeTransactions later calls GetObservation on each root object to read
        /// them back.
        /// </summary>
        private readonly IObservationManager _observationManager;
        /// <summary>
        /// Receives each claim row's recipient contact data during parsing; NormalizeTransactions
        /// calls Get on each root object to apply it.
        /// </summary>
        private readonly IElectronicMedicalInvoiceManager _electronicMedicalInvoice;
        /// <summary>
        /// Rebuilt at the start of every Parse call and passed to every TransactionHelper add call,
        /// so the private parse steps need Parse to have run first.
        /// </summary>
        private IdTables _idTables;
        /// <summary>
        /// Set by Parse and used to resolve attachment paths, both while rows are read and in the
        /// final attachment search.
        /// </summary>
        private string _parentDir;
        private string _excelFileName;

        /// <summary>
        /// Any observation or invoice manager left null is replaced by a new default instance, so
        /// both fields are non-null after construction; settingsService is passed to the base
        /// unchanged.
        /// </summary>
        public HaadClaimSubmission(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors, ISettingsService settingsService = null, IObservationManager observationManager = null, IElectronicMedicalInvoiceManager electronicMedicalInvoice = null)
            : base(excelFileInfo, errors, settingsService)
        {
            _observationManager = observationManager ?? new ObservationManager();
            _electronicMedicalInvoice = electronicMedicalInvoice ?? new ElectronicMedicalInvoiceManager();
        }

        #endregion

        /// <summary>
        /// The order matters: GetClaims must build the transaction list before diagnoses,
        /// activities and observations can find their claim by id. Merging and normalization must
        /// come last, because normalization reads what the managers collected during the earlier
        /// steps.
        /// </summary>
        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            _excelFileName = excelFileName;
            _parentDir = parentDir;

            // A new IdTables is created for each file, so ids seen in an earlier Parse call are
            // not carried into this one.
            _idTables = new IdTables(FileInfo, SubTransactionTypeEnum.DohClaimSubmission);

            var transactions = GetClaims(verificationErrors);
            GetDiagnoses(transactions, verificationErrors);
            GetActivity(transactions, verificationErrors);
            GetObservations(transactions, verificationErrors);

            // GetClaims produces one transaction per claim row; the merge combines them into the
            // repository that is returned, and only the merged list is normalized.
            var parsedTransaction = TransactionHelper.MergeTransactions(SubTransactionTypeEnum.DohClaimSubmission, transactions);
            NormalizeTransactions(parsedTransaction.Transactions);

            return parsedTransaction;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise it returns one summary row per root
        /// object across all transactions, taking From and To from the owning transaction and the
        /// remaining fields from the claim; for an item that is not a claim submission transaction,
        /// the ?. operator yields null root objects.
        /// </summary>
        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            if (transactions.IsNullOrEmpty())
            {
                return null;
            }

            // Since we need to specify the type on the ToList method we need to specify the type for the other parameters
            return transactions.SelectMany(
                    transaction => (transaction as Connect.Transactions.Haad.ClaimSubmissionTransaction)?.RootObjects,
                    (transaction, rootObject) => new TableItemSummaryCs
                    {
                        From = transaction.SenderId,
                        To = transaction.ReceiverId,
                        ClaimId = rootObject.Id,
                        IdPayer = rootObject.IdPayer,
                        PayerId = rootObject.PayerId,
                        MemberId = rootObject.Member.Id,
                        ClaimedAmount = rootObject.Net,
                        PatientShare = rootObject.PatientShare,
                        Resubmission = rootObject.Resubmission.Type.Value.ToResubmissionTypeAsString(),
                    })
                .ToList();
        }

        #region Get Transactions with Claim Elements

        /// <summary>
        /// Reads the Claims sheet row by row. Each row gives one transaction with one root object
        /// and one encounter, and it also feeds observations, attachments and invoice data to the
        /// managers.
        /// </summary>
        private IList<PostOfficeTransaction> GetClaims(IVerificationErrorsRepository verificationErrors)
        {
            var transactions = new List<PostOfficeTransaction>();

            var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var diagnosesWorkSheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses);
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            // The index starts at 1, so the first row of the sheet is never read as a claim.
            for (var i = 1; i < worksheet.ExcelWorksheet.Rows.Count; i++)
            {
                var senderId = FileInfo.GetStringCell<string>(worksheet, i, HeaderResources.SenderId);
                var receiverId = FileInfo.GetStringCell<string>(worksheet, i, HeaderResources.ReceiverId);
                
                // A row is skipped only when both sender and receiver are empty; a row with just
                // one of them still produces a transaction.
                if (senderId.Value.IsNullOrEmpty() && receiverId.Value.IsNullOrEmpty()) continue;

                // The transaction is added to the list before its root object is filled, so a row
                // that later reports errors is still part of the result.
                var transaction = new ClaimSubmissionTransaction
                {
                    SenderId = senderId,
                    ReceiverId = receiverId
                };

                transactions.Add(transaction);

                var claimId = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.ClaimId);
                // Resubmission uses a nested object initializer without new, which sets Type and
                // Comment on the instance already held by the root object rather than creating
                // one.
                var rootObject = new DohRootObject
                {
                    Id = claimId,
                    IdPayer = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.IdPayer),
                    Member = new DohMember
                    {
                        Id = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.MemberId),
                        EmiratesIdNumber = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.EmiratesIdNumber)
                    },
                    PayerId = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.PayerId),
                    ProviderId = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.ProviderId),
                    Gross = FileInfo.GetDecimalCell(worksheet, i, HaadClaimRes.Gross),
                    Net = FileInfo.GetDecimalCell(worksheet, i, HaadClaimRes.Net),
                    Vat = FileInfo.GetDecimalCell(worksheet, i, HaadClaimRes.Vat),
                    Resubmission =
                    {
                        Type = FileInfo.GetStringCell<string>(worksheet, i, HaadResubmissionRes.Type).Value.ToSourceableResubmissionType(),
                        Comment = FileInfo.GetStringCell<string>(worksheet, i, HaadResubmissionRes.Comment)
                    },
                    PackageName = FileInfo.GetStringCell<string>(worksheet, i, HaadContractRes.PackageName)
                };

                var resubmissionAttachment = FileInfo.GetStringCell<string>(worksheet, i, HaadResubmissionRes.Attachment);
                // Problems with the resubmission attachment are reported to Errors, not to
                // verificationErrors, together with the sheet and column name.
                AttachmentHelper.AddClaimResubmissionAttachment(rootObject, worksheet.Name, HaadResubmissionRes.Attachment, resubmissionAttachment, _excelFileName, _parentDir, Errors);

                // Registers the root object in the transaction, checking it against the id tables;
                // the diagnoses and activities sheets are passed along for the helper's own use.
                TransactionHelper.AddRootObject(transaction, rootObject, SubTransactionTypeEnum.DohClaimSubmission, _idTables, diagnosesWorkSheet, activitiesWorksheet, verificationErrors);

                var observationPatientInstruction = FileInfo.GetStringCell<string>(worksheet, i, HaadObservationRes.PatientInstructions);
                // Claim-level patient instructions are stored in the observation manager under the
                // claim id value, with toLastActivity set, and are only applied to the root object
                // when NormalizeTransactions calls GetObservation.
                _observationManager.AddCustom(rootObject.Id.Value, observationPatientInstruction, HaadObservationRes.PatientInstructions, SubTransactionTypeEnum.DohClaimSubmission, toLastActivity: true);

                var observationComment = FileInfo.GetStringCell<string>(worksheet, i, HaadObservationRes.Comments);
                _observationManager.AddCustom(rootObject.Id.Value, observationComment, HaadObservationRes.Comments, SubTransactionTypeEnum.DohClaimSubmission, toLastActivity: true);

                // Every indexed variant of the Attachment column is read for this row:
                // OptimizedName plus Index locate the cell, and OriginalName is the column name
                // passed along with the sheet name.
                foreach (var indexedColumn in FileInfo.GetIndexedColumns(worksheet, HaadObservationRes.Attachment))
                {
                    var observationAttachment = FileInfo.GetStringCell<string>(worksheet, i, indexedColumn.OptimizedName, indexedColumn.Index);
                    _observationManager.AddAttachment(rootObject.Id.Value, worksheet.Name, indexedColumn.OriginalName, observationAttachment, _excelFileName, _parentDir,
                        SubTransactionTypeEnum.DohClaimSubmission, Errors);
                }

                // Exactly one encounter is built per claim row. Both date cells report parse
                // problems into verificationErrors, and the coded cells are converted to their
                // sourceable enum types.
                var encounter = new DohEncounter
                {
                    FacilityId = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.FacilityId),
                    Type = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.Type).Value.ToSourceableEncounterType(),
                    PatientId = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.PatientId),
                    EligibilityIdPayer = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.EligibilityIdPayer),
                    Start = FileInfo.GetDateTimeCell(worksheet, i, HaadEncounterRes.Start,  verificationErrors),
                    End = FileInfo.GetDateTimeCell(worksheet, i, HaadEncounterRes.End, verificationErrors),
                    StartType = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.StartType).Value.ToSourceableDohEncounterStartType(),
                    EndType = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.EndType).Value.ToSourceableEncounterEndType(),
                    TransferSource = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.TransferSource),
                    TransferDestination = FileInfo.GetStringCell<string>(worksheet, i, HaadEncounterRes.TransferDestination)
                };

                rootObject.Encounters.Add(encounter);
                
                var patientName = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.PatientName);
                var email = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.Email);
                var mobile = FileInfo.GetStringCell<string>(worksheet, i, HaadClaimRes.Mobile);
                // The VAT TRN comes from settings rather than the sheet, so every claim row in the
                // file receives the same value.
                var vatTrn = SettingsService.VatTrn;

                // Recipient
                _electronicMedicalInvoice.Add( worksheet, patientName, email, mobile, vatTrn,  rootObject, _excelFileName, Errors);
                
                // Custom Observations
                _observationManager.ParseClaimCustomObservations(FileInfo, worksheet, i, claimId, SubTransactionTypeEnum.DohClaimSubmission);
            }

            return transactions;
        }



        #endregion

        #region Get Transactions with diagnoses

        /// <summary>
        /// Reads the Diagnoses sheet; each usable row becomes one diagnosis, which
        /// TransactionHelper.AddDiagnosis attaches to the claim with the matching claim id among
        /// the transactions built by GetClaims.
        /// </summary>
        private void GetDiagnoses(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var diagnosesWorkSheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses);
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            for (var i = 1; i < diagnosesWorkSheet.ExcelWorksheet.Rows.Count; i++)
            {
                var claimId = FileInfo.GetStringCell<string>(diagnosesWorkSheet, i, HaadClaimRes.ClaimId);
                var code = FileInfo.GetStringCell<string>(diagnosesWorkSheet, i, HaadDiagnosisRes.Code);
                var type = FileInfo.GetStringCell<string>(diagnosesWorkSheet, i, HaadDiagnosisRes.Type);

                // A diagnosis row is skipped only when both claim id and code are empty; a code
                // without a claim id still reaches AddDiagnosis.
                if (claimId.Value.IsNullOrEmpty() && code.Value.IsNullOrEmpty()) continue;

                var diagnosis = new DohDiagnosis
                {
                    Type = type.Value.ToSourceableDohDiagnosisType(),
                    Code = code
                };

                // The DxInfo columns are optional; their indexed groups are only read when the
                // sheet has a DxInfo type column under its optimized name.
                if (ExcelFileManager.CheckColumnPresent(diagnosesWorkSheet, HaadDiagnosisRes.DxInfoType.ToOptimizedName()))
                {
                    var dxInfoTypes = FileInfo.GetIndexedColumns(diagnosesWorkSheet, HaadDiagnosisRes.DxInfoType);
                    var dxInfoCodes = FileInfo.GetIndexedColumns(diagnosesWorkSheet, HaadDiagnosisRes.DxInfoCode);

                    if (dxInfoTypes.IsNullOrEmpty() && dxInfoCodes.IsNullOrEmpty())
                    {
                        continue;
                    }

                    // Type and code columns are paired by position j, and the number of type
                    // columns sets the loop count. For example, the second type column goes with
                    // the second code column.
                    for (var j = 0; j < dxInfoTypes.Count; j++)
                    {
                        var dxInfoType = FileInfo.GetStringCell<string>(diagnosesWorkSheet, i, dxInfoTypes[j].OptimizedName, dxInfoTypes[j].Index).Value.ToSourceableDohDxInfoType();
                        var dxInfoCode = FileInfo.GetStringCell<string>(diagnosesWorkSheet, i, dxInfoCodes[j].OptimizedName, dxInfoCodes[j].Index);

                        // A pair whose type converts to None and whose code is empty is skipped,
                        // so blank DxInfo slots add no indicator.
                        if (dxInfoType.Value == DohDxInfoTypeEnum.None && dxInfoCode.Value.IsNullOrEmpty()) continue;

                        var dxInfo = new DohDxInfo
                        {
                            Type = dxInfoType,
                            Code = dxInfoCode
                        };

                        diagnosis.AddDxInfoIndicator(dxInfo);
                    }
                }

                TransactionHelper.AddDiagnosis(transactions, diagnosis, SubTransactionTypeEnum.DohClaimSubmission, claimId, _idTables, worksheet, activitiesWorksheet, verificationErrors);
            }
        }

        #endregion

        #region Get Transactions with Activities or Invoices

        /// <summary>
        /// Reads the Activities sheet; each usable row becomes one activity with its observations
        /// and attachments, added to its claim by claim id, and then receives tooth number
        /// observations.
        /// </summary>
        private void GetActivity(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var diagnosesWorkSheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses);
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            for (var i = 1; i < activitiesWorksheet.ExcelWorksheet.Rows.Count; i++)
            {
                var claimId = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadClaimRes.ClaimId);
                var code = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.Code);

                // A row is skipped only when both claim id and activity code are empty.
                if (claimId.Value.IsNullOrEmpty() && code.Value.IsNullOrEmpty()) continue;

                var activity = new DohActivity
                {
                    Id = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.ActivityId),
                    Start = FileInfo.GetDateTimeCell(activitiesWorksheet, i, HaadActivityRes.Start, verificationErrors),
                    Type = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.Type).Value.ToSourceableActivityType(),
                    Code = code,
                    Quantity = FileInfo.GetDecimalCell4(activitiesWorksheet, i, HaadActivityRes.Quantity),
                    Net = FileInfo.GetDecimalCell(activitiesWorksheet, i, HaadActivityRes.Net),
                    PatientShare = FileInfo.GetDecimalCell(activitiesWorksheet, i, HaadActivityRes.PatientShare),
                    OrderingClinician = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.OrderingClinician),
                    Clinician = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.Clinician),
                    PriorAuthorizationId = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.PriorAuthorizationId),
                    Vat = FileInfo.GetDecimalCell(activitiesWorksheet, i, HaadActivityRes.Vat),
                    VatPercent = FileInfo.GetDecimalCell(activitiesWorksheet, i, HaadActivityRes.VatPercent)
                };
                
                var observationPatientInstruction = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadObservationRes.PatientInstructions);
                // Activity-level instructions and comments go straight onto the activity object,
                // unlike the claim-level ones, which are stored in the manager under the claim id.
                _observationManager.CustomObservationAddToActivity(activity, HaadObservationRes.PatientInstructions, observationPatientInstruction, SubTransactionTypeEnum.DohClaimSubmission);

                var observationComment = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadObservationRes.Comments);
                _observationManager.CustomObservationAddToActivity(activity, HaadObservationRes.Comments, observationComment, SubTransactionTypeEnum.DohClaimSubmission);

                foreach (var indexedColumn in FileInfo.GetIndexedColumns(activitiesWorksheet, HaadObservationRes.Attachment))
                {
                    var observationAttachment = FileInfo.GetStringCell<string>(activitiesWorksheet, i, indexedColumn.OptimizedName, indexedColumn.Index);
                    // Each indexed attachment cell is resolved against the workbook name and
                    // parent directory; problems go to Errors, and the observation manager is
                    // handed over for the helper's use.
                    AttachmentHelper.AddActivityAttachment(activity, claimId, activitiesWorksheet.Name, indexedColumn.OriginalName, observationAttachment, _excelFileName, _parentDir,
                        _observationManager, SubTransactionTypeEnum.DohClaimSubmission, Errors);
                }

                // Custom Observations
                _observationManager.ParseActivityCustomObservations(activity, FileInfo, activitiesWorksheet, i, claimId, SubTransactionTypeEnum.DohClaimSubmission);

                // The activity is handed to TransactionHelper before the tooth numbers are read;
                // the tooth number observations are added to this same activity object afterwards.
                TransactionHelper.AddActivity(transactions, activity, SubTransactionTypeEnum.DohClaimSubmission, claimId, _idTables, worksheet, diagnosesWorkSheet, verificationErrors);

                var toothNumbers = FileInfo.GetStringCell<string>(activitiesWorksheet, i, HaadActivityRes.ToothNumbers);

                if (!toothNumbers.Value.IsNullOrEmpty())
                {
                    // A tooth numbers cell can yield several ToothNumber observations. Value and
                    // value type are given as Sourceables holding nulls, since the cell supplies
                    // only codes.
                    foreach (var obs in TransactionHelper.ParseMultipleDohObservation(DohObservationTypeEnum.ToothNumber.ToSourceableEnum<DohObservationTypeEnum>(), toothNumbers, new Sourceable<string, string>(null, (string)null), new Sourceable<string, string>(null, (string)null)))
                    {
                        activity.Observations.Add(obs);
                    }
                }
            }
        }

        #endregion

        #region Get Transactions with observations

        /// <summary>
        /// Reads the optional Observations sheet and returns at once when it is absent, leaving the
        /// transactions unchanged.
        /// </summary>
        private void GetObservations(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            if (!FileInfo.CheckWorksheetPresent(WorksheetResources.Observations)) return;

            var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var diagnosesWorkSheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses);
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);
            var observationWorkSheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Observations);

            for (var i = 1; i < observationWorkSheet.ExcelWorksheet.Rows.Count; i++)
            {
                var claimId = FileInfo.GetStringCell<string>(observationWorkSheet, i, HaadClaimRes.ClaimId);
                var activityId = FileInfo.GetStringCell<string>(observationWorkSheet, i, KsaActivityRes.ActivityId);

                // A row is skipped only when both claim id and activity id are empty; either one
                // alone is enough to try attaching its observations.
                if (claimId.Value.IsNullOrEmpty() && activityId.Value.IsNullOrEmpty()) continue;

                // Type, code, value and value type columns form groups matched by position j; the
                // number of type columns sets how many groups are read from each row.
                var types = FileInfo.GetIndexedColumns(observationWorkSheet, ObservationRes.Type);
                var codes = FileInfo.GetIndexedColumns(observationWorkSheet, ObservationRes.Code);
                var values = FileInfo.GetIndexedColumns(observationWorkSheet, ObservationRes.Value);
                var valueTypes = FileInfo.GetIndexedColumns(observationWorkSheet, ObservationRes.ValueType);

                for (var j = 0; j < types.Count; j++)
                {
                    var type = FileInfo.GetStringCell<string>(observationWorkSheet, i, types[j].OptimizedName, types[j].Index).Value.ToSourceableDohObservationType();
                    var code = FileInfo.GetStringCell<string>(observationWorkSheet, i, codes[j].OptimizedName, codes[j].Index);
                    var obsValue = FileInfo.GetStringCell<string>(observationWorkSheet, i, values[j].OptimizedName, values[j].Index);
                    var valueType = FileInfo.GetStringCell<string>(observationWorkSheet, i, valueTypes[j].OptimizedName, valueTypes[j].Index);

                    // A group whose type converts to None and whose code is empty is skipped, so
                    // blank trailing groups add nothing.
                    if (type.Value == DohObservationTypeEnum.None && code.Value.IsNullOrEmpty()) continue;

                    // Since here we generate this sub transaction from a pre-parsed document where they have multiple observation in the same cell, we need to consider that.
                    var observations = TransactionHelper.ParseMultipleDohObservation(type, code, obsValue, valueType);

                    foreach (var observation in observations)
                    {
                        // Each observation parsed from the group is added by claim id and activity
                        // id, using the id tables and the other sheets passed to the helper.
                        TransactionHelper.AddObservation(transactions, SubTransactionTypeEnum.DohClaimSubmission, observation, claimId, activityId, _idTables, worksheet, diagnosesWorkSheet, activitiesWorksheet, verificationErrors);
                    }
                }
            }
        }

        #endregion

        #region Normalization

        /// <summary>
        /// Runs after merging. For each DOH root object it performs the claim calculations, then
        /// VAT normalization, and then applies what the observation and invoice managers collected;
        /// attachments are searched across all transactions only after that loop.
        /// </summary>
        private void NormalizeTransactions(IList<PostOfficeTransaction> transactions)
        {
            foreach (var transaction in transactions)
            {
                var dohPostOfficeTransaction = transaction as DohPostOfficeTransaction;

                // Transactions that are not DohPostOfficeTransaction are skipped, so none of their
                // root objects are calculated or normalized.
                if (dohPostOfficeTransaction == null)
                {
                    continue;
                }

                foreach (var rootObject in dohPostOfficeTransaction.RootObjects)
                {
                    // CsCalculations runs before DohCsNormalizeVat for each root object, so VAT
                    // normalization sees the values the calculations leave.
                    TransactionHelper.CsCalculations(rootObject);
                    TransactionHelper.DohCsNormalizeVat(rootObject);

                    // Observation
                    _observationManager.GetObservation(rootObject);

                    // EMI
                    _electronicMedicalInvoice.Get(rootObject);
                }
            }
            
            // Observation attachments are searched first, with the manager, and then resubmission
            // attachments; both are looked up under the parent directory given to Parse.
            AttachmentHelper.FindAttachments(transactions, _observationManager, SubTransactionTypeEnum.DohClaimSubmission, _parentDir);
            AttachmentHelper.FindResubmissionAttachments(transactions, _parentDir);
        }
        #endregion
    }
}
