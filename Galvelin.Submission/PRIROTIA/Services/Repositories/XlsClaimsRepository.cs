/*
 * Reads claim rows from an Excel workbook into Claim objects and writes claims and validation
 * messages back out as xlsx reports, using GemBox.Spreadsheet. Parsing groups the rows of the
 * "Claims" sheet by claim ID. The first row of an ID builds the claim, every row adds one activity
 * and any new diagnosis codes, and claim totals and encounter start are derived from the
 * activities after all rows are read. Writing first builds a column layout into the two list
 * fields, then emits one row per activity with claim-level values repeated, finding cells by title
 * through a WorksheetColumnMap. Each save method rebuilds the layout fields before filling, so the
 * fill methods depend on an Initialize method having run first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using Falcon.Shafafiya;
using GemBox.Spreadsheet;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services;
using Galvelin.Common.Services.Contracts;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Submission.PRIROTIA.Entities;
using Diagnosis = Galvelin.Submission.PRIROTIA.Entities.Diagnosis;
using Encounter = Galvelin.Submission.PRIROTIA.Entities.Encounter;
using Galvelin.Submission.PRIROTIA.Enums;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Humanizer;

namespace Galvelin.Submission.PRIROTIA.Services.Repositories
{
    /// <summary>
    /// Keeps no spreadsheet state beyond the column layout lists. Worksheet creation and column
    /// sizing go through the injected ISpreadsheetManager, and code descriptions come from static
    /// lookup repositories.
    /// </summary>
    public class XlsClaimsRepository : IXlsClaimsRepository
    {
        /// <summary>
        /// Titles are matched exactly by WorksheetColumnMap when parsing and when writing, so
        /// renaming one changes both the report headers and the headers an input sheet must carry.
        /// </summary>
        private const string CLAIM_ID_COLUMN = "Claim ID";
        private const string STATUS_COLUMN = "Status";
        private const string STATUS_DESCRIPTION_COLUMN = "Status Description";
        private const string PATIENT_COLUMN = "Patient";
        private const string MEMBER_ID_COLUMN = "Member ID";
        private const string MRN_COLUMN = "MRN";
        private const string PLAN_COLUMN = "Plan";
        private const string PAYER_COLUMN = "Payer";
        private const string TPA_COLUMN = "TPA";
        private const string TOTAL_CLAIMED_AMOUNT_COLUMN = "Total Claimed Amount";
        private const string TOTAL_DISPENSED_AMOUNT_COLUMN = "Total Dispensed Amount";
        private const string TOTAL_PATIENT_SHARE_COLUMN = "Total Patient Share";
        private const string ENCOUNTER_START_COLUMN = "Encounter Start";
        private const string SUBMISSION_DATE_COLUMN = "Submission Date";
        private const string RX_NUMBER_COLUMN = "Rx Number";
        private const string FILL_COUNTER_COLUMN = "Fill Counter";
        private const string ACTIVITY_ID_COLUMN = "Activity ID";
        private const string PRIOR_AUTH_ID_COLUMN = "Prior Auth. ID";
        private const string FAILURE_REASON_COLUMN = "Failure Reason";
        private const string FAILURE_DESCRIPTION_COLUMN = "Failure Description";
        /// <summary>
        /// Patient Share, Claimed Amount and Dispensed Amount hold per-activity values; the Total
        /// columns above hold claim-level sums.
        /// </summary>
        private const string PATIENT_SHARE_COLUMN = "Patient Share";
        private const string CLAIMED_AMOUNT_COLUMN = "Claimed Amount";
        private const string DISPENSED_AMOUNT_COLUMN = "Dispensed Amount";
        /// <summary>
        /// Activity start; ENCOUNTER_START_COLUMN holds the earliest activity start of the claim.
        /// </summary>
        private const string START_COLUMN = "Start";
        /// <summary>
        /// Used by both layouts: activity type on the claims sheet, message type on the validation
        /// sheet.
        /// </summary>
        private const string TYPE_COLUMN = "Type";
        private const string CODE_COLUMN = "Code";
        /// <summary>
        /// Description, Name and Diagnosis Text appear more than once in the claims layout; writers
        /// pick an occurrence by passing an index to GetColumnIndex.
        /// </summary>
        private const string DESCRIPTION_COLUMN = "Description";
        private const string DISPENSED_CODE_COLUMN = "Dispensed Code";
        private const string QUANTITY_COLUMN = "Quantity";
        private const string DISPENSED_QUANTITY_COLUMN = "Dispensed Quantity";
        private const string ORDERING_CLINICIAN_COLUMN = "Ordering Clinician";
        private const string DISPENSED_ORDERING_CLINICIAN_COLUMN = "Dispensed Ordering Clinician";
        private const string PERFORMING_CLINICIAN_COLUMN = "Performing Clinician";
        private const string NAME_COLUMN = "Name";
        private const string PRINCIPAL_DIAGNOSIS_COLUMN = "Principal Diagnosis";
        /// <summary>
        /// Used as a prefix: the actual titles run from "Secondary Diagnosis 1" to "Secondary
        /// Diagnosis 10".
        /// </summary>
        private const string SECONDARY_DIAGNOSIS_COLUMN = "Secondary Diagnosis";
        private const string DIAGNOSIS_TEXT_COLUMN = "Diagnosis Text";
        private const string RULE_ID_COLUMN = "Rule ID";
        private const string OBJECT_NAME_COLUMN = "Object Name";
        private const string FIELD_NAME_COLUMN = "Field name";
        private const string FIELD_VALUE_COLUMN = "Field Value";
        private const string ADD_REF_COLUMN = "Add. Ref.";
        private const string MESSAGE_COLUMN = "Message";
        /// <summary>
        /// Claims sheet layout, replaced by InitializeColumns or
        /// InitializeColumnsForClaimedDispensedReport on each save; FillClaims reads it, so it is
        /// null until one of them runs.
        /// </summary>
        private IList<ExcelWorksheetColumn> _claimsColumns;
        /// <summary>
        /// Validation sheet layout, set only by InitializeColumns, so only SaveReport can write
        /// that sheet.
        /// </summary>
        private IList<ExcelWorksheetColumn> _validationMessagesColumns;

        private readonly ISpreadsheetManager _spreadsheetManager;

        public XlsClaimsRepository(ISpreadsheetManager spreadsheetManager)
        {
            _spreadsheetManager = spreadsheetManager;
        }

        /// <summary>
        /// Writes a workbook with a Claims sheet and, when messages exist, a Validation Errors
        /// sheet. Both fills pass the layout fields to the spreadsheet manager, so
        /// InitializeColumns must run before them.
        /// </summary>
        public void SaveReport(IList<Claim> claims, IList<ValidationMessage> validationMessages, string filePath)
        {
            // A blank or whitespace path is rejected before any workbook work is done.
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("File path can't be null or empty.", "filePath");

            InitializeColumns();

            var workBook = new ExcelFile();

            FillClaims(claims, workBook);
            FillValidationMessages(validationMessages, workBook);

            // Saving comes last, so an exception while filling either sheet leaves no file
            // written.
            workBook.Save(filePath, SaveOptions.XlsxDefault);
        }

        /// <summary>
        /// Writes a single "Dispensed vs Claimed" sheet that sets claimed and dispensed codes,
        /// quantities and clinicians side by side per activity, without totals, failures or
        /// diagnoses.
        /// </summary>
        public void SaveClaimedDispensedReport(IList<Claim> claims, string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("File path can't be null or empty.", "filePath");
            // Replaces _claimsColumns with the reduced layout; FillClaims then gets the flag set
            // to true so it skips writes to columns this layout lacks.
            InitializeColumnsForClaimedDispensedReport();

            var workBook = new ExcelFile();

            FillClaims(claims, workBook, true);

            workBook.Save(filePath, SaveOptions.XlsxDefault);
        }

        /// <summary>
        /// Loads the workbook from disk and delegates. The file must contain a sheet named
        /// "Claims", which SaveReport produces and SaveClaimedDispensedReport does not.
        /// </summary>
        public IList<Claim> ParseClaims(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("File path can't be null or empty.", "filePath");

            var workBook = ExcelFile.Load(filePath);

            return ParseClaims(workBook);
        }

        private IList<Claim> ParseClaims(ExcelFile workBook)
        {
            // Keyed by claim ID, so rows sharing an ID merge into one claim even when they are not
            // adjacent in the sheet.
            var claimsHashTable = new Dictionary<string, Claim>();

            var claimsWorksheet = workBook.Worksheets["Claims"];
            // Row 0 is read as the header row mapping titles to column indexes, so input columns
            // may appear in any order.
            var columnMap = new WorksheetColumnMap(claimsWorksheet, 0);

            // Starts at 1 to skip the header row.
            for (int i = 1; i < claimsWorksheet.Rows.Count; i++)
            {
                var row = claimsWorksheet.Rows[i];

                var claimId = row.GetCellValueAsString(columnMap, CLAIM_ID_COLUMN);
                // A row without a claim ID is skipped entirely, including its activity and
                // diagnosis cells.
                if (string.IsNullOrWhiteSpace(claimId)) continue;

                Claim claim;
                // For a repeated ID only activity and diagnosis cells are read; claim-level cells
                // such as Payer or Member ID on later rows are ignored.
                if (claimsHashTable.TryGetValue(claimId, out claim))
                {
                    var activity = ParseActivity(row, columnMap);

                    claim.Activities.Add(activity);
                    AddDiagnosesToClaim(row, columnMap, claim);
                }
                else
                {
                    claim = new Claim();

                    claim.Id = claimId;
                    // Only member ID and MRN are read; the Patient and Plan columns that
                    // SaveReport writes are not parsed back.
                    claim.Patient = new Patient { InsuranceMemberId = row.GetCellValueAsString(columnMap, MEMBER_ID_COLUMN), Mrn = row.GetCellValueAsString(columnMap, MRN_COLUMN) };
                    claim.PayerId = row.GetCellValueAsString(columnMap, PAYER_COLUMN);
                    claim.TpaId = row.GetCellValueAsString(columnMap, TPA_COLUMN);
                    claim.Activities = new List<ClaimActivity> { ParseActivity(row, columnMap) };
                    // Every parsed claim starts as PendingValidation whatever its Status cell
                    // holds.
                    claim.Status = StatusEnum.PendingValidation;
                    // The receiver is the TPA when present, else the payer: TPA blank and Payer
                    // "P1" gives "P1"; TPA "T1" gives "T1" whatever the payer.
                    claim.ReceiverId = !string.IsNullOrWhiteSpace(claim.TpaId)
                        ? claim.TpaId
                        : claim.PayerId;
                    // Must exist before AddDiagnosesToClaim, which scans this list to reject
                    // duplicate codes.
                    claim.Diagnoses = new List<Diagnosis>();
                    AddDiagnosesToClaim(row, columnMap, claim);
                    claimsHashTable.Add(claim.Id, claim);
                }
            }

            // Totals are computed only after all rows are read, so activities from later rows of a
            // claim are included.
            foreach (var claim in claimsHashTable.Values)
            {
                claim.PatientShare = claim.Activities.Sum(x => x.ActivityPatientShare);
                claim.Net = claim.Activities.Sum(x => x.ActivityNet);
                // Example: activities with shares 10 and 5 and nets 90 and 45 give PatientShare
                // 15, Net 135 and Gross 150.
                claim.Gross = claim.PatientShare + claim.Net;
                // The earliest activity start wins; an activity with no Start cell carries
                // SqlDateTime.MinValue and so becomes the encounter start.
                claim.Encounter = new Encounter
                {
                    StartDate = claim.Activities.Min(x => x.StartDate)
                };
            }

            return claimsHashTable.Values.ToList();
        }

        /// <summary>
        /// Adds the row's principal code and its ten secondary columns to the claim, trimming and
        /// upper-casing each code and skipping any code already on the claim under either type.
        /// Later rows of a claim pass through here too, so a different principal code on a later
        /// row is added as another Principal entry, and FillClaims writes only the first one.
        /// </summary>
        private void AddDiagnosesToClaim(ExcelRow row, WorksheetColumnMap columnMap, Claim claim)
        {
            // The null-conditional call keeps a missing cell from throwing; null then fails the
            // blank check.
            var principalDiagnosis = row.GetCellValueAsString(columnMap, PRINCIPAL_DIAGNOSIS_COLUMN)?.Trim().ToUpper();
            if (!string.IsNullOrWhiteSpace(principalDiagnosis)
                && claim.Diagnoses.All(x => x.Code != principalDiagnosis))
            {
                claim.Diagnoses.Add(new Diagnosis
                {
                    Code = principalDiagnosis,
                    Type = "Principal",
                    DiagnosisType = DiagnosisType.ICD10
                });
            }

            // Reads Secondary Diagnosis 1 through 10, the same ten columns InitializeColumns
            // creates.
            for (int i = 1; i <= 10; i++)
            {
                var secondaryDiagnoses = row.GetCellValueAsString(columnMap, string.Format("{0} {1}", SECONDARY_DIAGNOSIS_COLUMN, i));

                if (!string.IsNullOrWhiteSpace(secondaryDiagnoses))
                {
                    // One cell may hold several comma-separated codes: " a1, b2 ,A1" yields A1 and
                    // B2, the repeated A1 being skipped below; empty pieces from ",," are dropped
                    // by the blank check.
                    var diagnoses = secondaryDiagnoses.Split(',')
                        .Select(x => x.Trim().ToUpper());

                    foreach (var code in diagnoses)
                    {
                        // The duplicate check runs per code against the growing list, so repeats
                        // inside one cell and codes already added as principal are both caught.
                        if (!string.IsNullOrWhiteSpace(code)
                            && claim.Diagnoses.All(x => x.Code != code))
                        {
                            claim.Diagnoses.Add(new Diagnosis
                            {
                                Code = code,
                                Type = "Secondary",
                                DiagnosisType = DiagnosisType.ICD10
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one activity from a row. Numeric cells are turned into invariant text and parsed
        /// with decimal.TryParse, so an empty or unparsable cell becomes 0 instead of failing the
        /// import.
        /// </summary>
        private ClaimActivity ParseActivity(ExcelRow row, WorksheetColumnMap columnMap)
        {
            var activity = new ClaimActivity();

            activity.Id = row.GetCellValueAsString(columnMap, ACTIVITY_ID_COLUMN);
            activity.PriorAuthorizationID = row.GetCellValueAsString(columnMap, PRIOR_AUTH_ID_COLUMN);
            activity.RxNumber = row.GetCellValueAsString(columnMap, RX_NUMBER_COLUMN);
            activity.FillCounter = row.GetCellValue(columnMap, FILL_COUNTER_COLUMN).ToNullableInteger();

            var quantity = row.GetCellValue(columnMap, QUANTITY_COLUMN);
            // Invariant culture with NumberStyles.Number accepts "1,234.50" as 1234.50 but not
            // currency symbols or exponents, which then read as 0.
            decimal.TryParse((quantity != null ? quantity.ToInvariantString() : null), NumberStyles.Number, CultureInfo.InvariantCulture, out var quantityValue);

            var dispensedQuantity = row.GetCellValue(columnMap, DISPENSED_QUANTITY_COLUMN);
            decimal.TryParse((dispensedQuantity != null ? dispensedQuantity.ToInvariantString() : null), NumberStyles.Number, CultureInfo.InvariantCulture, out var dispensedQuantityValue);

            var dispensedAmount = row.GetCellValue(columnMap, DISPENSED_AMOUNT_COLUMN);
            decimal.TryParse((dispensedAmount != null ? dispensedAmount.ToInvariantString() : null), NumberStyles.Number, CultureInfo.InvariantCulture, out var dispensedAmountValue);

            var patientShare = row.GetCellValue(columnMap, PATIENT_SHARE_COLUMN);
            decimal.TryParse((patientShare != null ? patientShare.ToInvariantString() : null), NumberStyles.Number, CultureInfo.InvariantCulture, out var patientShareValue);

            var claimedAmount = row.GetCellValue(columnMap, CLAIMED_AMOUNT_COLUMN);
            decimal.TryParse((claimedAmount != null ? claimedAmount.ToInvariantString() : null), NumberStyles.Number, CultureInfo.InvariantCulture, out var claimedAmountValue);

            // Quantities keep four decimals and money two, matching the number formats of the
            // report columns. Math.Round on decimal rounds halves to even, so 2.345 becomes 2.34
            // and 2.355 becomes 2.36.
            activity.Quantity = Math.Round(quantityValue, 4);
            activity.ActivityPatientShare = Math.Round(patientShareValue, 2);
            // Unit values divide the already rounded totals and return 0 for zero quantity, since
            // decimal division by zero throws; share 10.00 over quantity 3 gives 3.33.
            activity.ActivityUnitPatientShare = activity.Quantity == decimal.Zero
                ? decimal.Zero
                : Math.Round(activity.ActivityPatientShare / activity.Quantity , 2);
            activity.ActivityNet = Math.Round(claimedAmountValue, 2);
            activity.ActivityUnitNet = activity.Quantity == decimal.Zero
                ? decimal.Zero
                : Math.Round(activity.ActivityNet / activity.Quantity , 2);
            activity.DispensedAmount = Math.Round(dispensedAmountValue, 2);
            // Gross is derived, not read: share 10.00 plus net 30.00 gives 40.00, and with
            // quantity 3 the unit gross is 13.33.
            activity.ActivityGross = activity.ActivityPatientShare + activity.ActivityNet;
            activity.ActivityUnitGross = activity.Quantity == decimal.Zero
                ? decimal.Zero
                : Math.Round(activity.ActivityGross / activity.Quantity , 2);
            // SqlDateTime.MinValue is the earliest value SQL Server's datetime type holds, later
            // than DateTime.MinValue.
            activity.StartDate = row.GetCellValueAsNullableDateTime(columnMap, START_COLUMN) ?? SqlDateTime.MinValue.Value;
            activity.Code = row.GetCellValueAsString(columnMap, CODE_COLUMN);
            activity.DispensedCode = row.GetCellValueAsString(columnMap, DISPENSED_CODE_COLUMN);
            // Rounded like Quantity, but no unit values are derived from it.
            activity.DispensedQuantity = Math.Round(dispensedQuantityValue, 4);
            activity.OrderingClinician = row.GetCellValueAsString(columnMap, ORDERING_CLINICIAN_COLUMN);
            activity.DispensedOrderingClinician = row.GetCellValueAsString(columnMap, DISPENSED_ORDERING_CLINICIAN_COLUMN);
            activity.Clinician = row.GetCellValueAsString(columnMap, PERFORMING_CLINICIAN_COLUMN);
            return activity;
        }

        /// <summary>
        /// Writes one row per activity onto a new sheet built from _claimsColumns, repeating
        /// claim-level cells on each of a claim's rows. The flag picks the sheet name and skips the
        /// columns the claimed-dispensed layout omits, so it must match whichever layout was
        /// initialized.
        /// </summary>
        private void FillClaims(IList<Claim> claimsList, ExcelFile workBook, bool isClaimedDispensedReport = false)
        {
            // The sheet is created before the empty check, so a null or empty list still yields a
            // sheet holding only headers.
            var claimsWorksheet = _spreadsheetManager.CreateWorksheet(workBook, _claimsColumns, isClaimedDispensedReport ? "Dispensed vs Claimed" : "Claims");

            if (claimsList.IsNullOrEmpty())
                return;

            // Maps the titles of the new sheet to indexes; passing an occurrence number to
            // GetColumnIndex selects among repeated titles.
            var columnMap = new WorksheetColumnMap(claimsWorksheet);

            // Row 0 holds the titles, the same header row ParseClaims reads.
            var rowNumber = 1;
            foreach (var claim in claimsList)
            {
                // A claim with no activities produces no row.
                foreach (var activity in claim.Activities)
                {
                    var row = claimsWorksheet.Rows[rowNumber];

                    row.Cells[columnMap.GetColumnIndex(CLAIM_ID_COLUMN)].Value = claim.Id;
                    // Humanizer turns the enum member into readable words for the report.
                    row.Cells[columnMap.GetColumnIndex(STATUS_COLUMN)].Value = claim.Status.Humanize();
                    row.Cells[columnMap.GetColumnIndex(STATUS_DESCRIPTION_COLUMN)].Value = claim.StatusDescription;
                    row.Cells[columnMap.GetColumnIndex(PATIENT_COLUMN)].Value = claim.Patient?.FullName;
                    row.Cells[columnMap.GetColumnIndex(MEMBER_ID_COLUMN)].Value = claim.Patient?.InsuranceMemberId;
                    row.Cells[columnMap.GetColumnIndex(MRN_COLUMN)].Value = claim.Patient?.Mrn;
                    row.Cells[columnMap.GetColumnIndex(PLAN_COLUMN)].Value = claim.Patient?.InsurancePlan?.PlanName;
                    row.Cells[columnMap.GetColumnIndex(PAYER_COLUMN)].Value = claim.PayerId;
                    row.Cells[columnMap.GetColumnIndex(TPA_COLUMN)].Value = claim.TpaId;

                    if (!isClaimedDispensedReport)
                    {
                        // Net and PatientShare come from the claim's stored totals, while the
                        // dispensed total is summed from the activities for each row.
                        row.Cells[columnMap.GetColumnIndex(TOTAL_CLAIMED_AMOUNT_COLUMN)].Value = claim.Net;
                        row.Cells[columnMap.GetColumnIndex(TOTAL_DISPENSED_AMOUNT_COLUMN)].Value = claim.Activities.Sum(x => x.DispensedAmount);
                        row.Cells[columnMap.GetColumnIndex(TOTAL_PATIENT_SHARE_COLUMN)].Value = claim.PatientShare;
                        row.Cells[columnMap.GetColumnIndex(ENCOUNTER_START_COLUMN)].Value = claim.Encounter?.StartDate;
                        row.Cells[columnMap.GetColumnIndex(SUBMISSION_DATE_COLUMN)].Value = claim.LastSubmissionDate;
                    }

                    row.Cells[columnMap.GetColumnIndex(RX_NUMBER_COLUMN)].Value = activity.RxNumber;
                    row.Cells[columnMap.GetColumnIndex(FILL_COUNTER_COLUMN)].Value = activity.FillCounter;
                    row.Cells[columnMap.GetColumnIndex(ACTIVITY_ID_COLUMN)].Value = activity.Id;
                    row.Cells[columnMap.GetColumnIndex(PRIOR_AUTH_ID_COLUMN)].Value = activity.PriorAuthorizationID;
                    if (!isClaimedDispensedReport)
                    {
                        row.Cells[columnMap.GetColumnIndex(FAILURE_REASON_COLUMN)].Value = activity.FailureReason.Humanize();
                        row.Cells[columnMap.GetColumnIndex(FAILURE_DESCRIPTION_COLUMN)].Value = activity.FailureDescription;
                    }
                    row.Cells[columnMap.GetColumnIndex(PATIENT_SHARE_COLUMN)].Value = activity.ActivityPatientShare;
                    row.Cells[columnMap.GetColumnIndex(CLAIMED_AMOUNT_COLUMN)].Value = activity.ActivityNet;
                    row.Cells[columnMap.GetColumnIndex(DISPENSED_AMOUNT_COLUMN)].Value = activity.DispensedAmount;
                    row.Cells[columnMap.GetColumnIndex(START_COLUMN)].Value = activity.StartDate;

                    // The cell shows the raw type value, " = ", then the readable name of the
                    // mapped ActivityTypeEnum.
                    var activityType = activity.Type.ToActivityType();
                    row.Cells[columnMap.GetColumnIndex(TYPE_COLUMN)].Value = $"{activity.Type} = {activityType.ToActivityTypeAsString()}";
                    row.Cells[columnMap.GetColumnIndex(CODE_COLUMN)].Value = activity.Code;
                    // Procedures are looked up in HcpcsCodesRepository, medications in
                    // DohTradeDrugCodesRepository, and other types get empty text; an unknown code
                    // leaves the cell null through the null-conditional access.
                    row.Cells[columnMap.GetColumnIndex(DESCRIPTION_COLUMN)].Value = activityType == ActivityTypeEnum.Procedure
                        ? HcpcsCodesRepository.GetCode(activity.Code)?.Description
                        : activityType == ActivityTypeEnum.Medication
                            ? DohTradeDrugCodesRepository.GetCode(activity.Code)?.Description
                            : string.Empty;
                    row.Cells[columnMap.GetColumnIndex(DISPENSED_CODE_COLUMN)].Value = activity.DispensedCode;
                    // The second Description column describes the dispensed code but still chooses
                    // the lookup by the claimed activity's type.
                    row.Cells[columnMap.GetColumnIndex(DESCRIPTION_COLUMN, 2)].Value = activityType == ActivityTypeEnum.Procedure
                        ? HcpcsCodesRepository.GetCode(activity.DispensedCode)?.Description
                        : activityType == ActivityTypeEnum.Medication
                            ? DohTradeDrugCodesRepository.GetCode(activity.DispensedCode)?.Description
                            : string.Empty;
                    row.Cells[columnMap.GetColumnIndex(QUANTITY_COLUMN)].Value = activity.Quantity;
                    row.Cells[columnMap.GetColumnIndex(DISPENSED_QUANTITY_COLUMN)].Value = activity.DispensedQuantity;
                    row.Cells[columnMap.GetColumnIndex(ORDERING_CLINICIAN_COLUMN)].Value = activity.OrderingClinician;
                    // The first, second and third Name columns follow ordering, dispensed ordering
                    // and performing clinician in turn, each resolved through
                    // ClinicianDohLicensesRepository.
                    row.Cells[columnMap.GetColumnIndex(NAME_COLUMN)].Value = ClinicianDohLicensesRepository.GetCode(activity.OrderingClinician)?.Description;
                    row.Cells[columnMap.GetColumnIndex(DISPENSED_ORDERING_CLINICIAN_COLUMN)].Value = activity.DispensedOrderingClinician;
                    row.Cells[columnMap.GetColumnIndex(NAME_COLUMN, 2)].Value = ClinicianDohLicensesRepository.GetCode(activity.DispensedOrderingClinician)?.Description;
                    if (!isClaimedDispensedReport)
                    {
                        // Performing clinician and diagnoses exist only in the full layout; the
                        // claimed-dispensed layout has no third Name column.
                        row.Cells[columnMap.GetColumnIndex(PERFORMING_CLINICIAN_COLUMN)].Value = activity.Clinician;
                        row.Cells[columnMap.GetColumnIndex(NAME_COLUMN, 3)].Value = ClinicianDohLicensesRepository.GetCode(activity.Clinician)?.Description;

                        // Only the first Principal entry is written even when the claim holds
                        // several.
                        var principalDiagnoses = claim.Diagnoses.FirstOrDefault(x => x.Type == "Principal");
                        if (principalDiagnoses != null)
                        {
                            row.Cells[columnMap.GetColumnIndex(PRINCIPAL_DIAGNOSIS_COLUMN)].Value = principalDiagnoses.Code;
                            row.Cells[columnMap.GetColumnIndex(DIAGNOSIS_TEXT_COLUMN)].Value = Icd10V2015CodesRepository.GetCode(principalDiagnoses.Code)?.Description;
                        }

                        // Occurrence 1 of Diagnosis Text belongs to the principal code, so
                        // secondary i uses occurrence i + 1: Secondary Diagnosis 3 pairs with the
                        // fourth Diagnosis Text column.
                        int i = 1;
                        foreach (var secondaryDiagnoses in claim.Diagnoses.Where(x => x.Type == "Secondary").ToList())
                        {
                            // Stops after ten, the number of secondary columns in the layout; any
                            // further codes are not written.
                            if (i == 11) break;
                            row.Cells[columnMap.GetColumnIndex(string.Format("{0} {1}", SECONDARY_DIAGNOSIS_COLUMN, i))].Value = secondaryDiagnoses.Code;
                            row.Cells[columnMap.GetColumnIndex(DIAGNOSIS_TEXT_COLUMN, i + 1)].Value = Icd10V2015CodesRepository.GetCode(secondaryDiagnoses.Code)?.Description;
                            i++;
                        }
                    }
                    // The counter spans all claims, so rows stay contiguous across claim
                    // boundaries.
                    rowNumber++;
                }
            }

            // Widths are applied after all values are written.
            _spreadsheetManager.SetColumnsWidth(_claimsColumns, claimsWorksheet);
        }

        private void FillValidationMessages(IList<ValidationMessage> validationMessages, ExcelFile workBook)
        {
            // Unlike FillClaims, this returns before creating the sheet, so a workbook without
            // messages has no Validation Errors sheet.
            if (validationMessages.IsNullOrEmpty())
                return;

            var validationMessagesWorksheet = _spreadsheetManager.CreateWorksheet(workBook, _validationMessagesColumns, "Validation Errors");

            var columnMap = new WorksheetColumnMap(validationMessagesWorksheet);

            // Starts below the header row, one row per message in list order.
            int rowNumber = 1;
            foreach (var validationMessage in validationMessages)
            {
                var row = validationMessagesWorksheet.Rows[rowNumber];

                row.Cells[columnMap.GetColumnIndex(TYPE_COLUMN)].Value = validationMessage.Type.Humanize();
                row.Cells[columnMap.GetColumnIndex(RULE_ID_COLUMN)].Value = validationMessage.RuleId;
                row.Cells[columnMap.GetColumnIndex(OBJECT_NAME_COLUMN)].Value = validationMessage.ObjectName;
                row.Cells[columnMap.GetColumnIndex(FIELD_NAME_COLUMN)].Value = validationMessage.FieldName;
                row.Cells[columnMap.GetColumnIndex(FIELD_VALUE_COLUMN)].Value = validationMessage.FieldValue;
                row.Cells[columnMap.GetColumnIndex(ADD_REF_COLUMN)].Value = validationMessage.AdditionalReference;
                row.Cells[columnMap.GetColumnIndex(MESSAGE_COLUMN)].Value = validationMessage.Message;

                rowNumber++;
            }

            _spreadsheetManager.SetColumnsWidth(_validationMessagesColumns, validationMessagesWorksheet);
        }

        /// <summary>
        /// Builds the full claims layout and the validation layout. List order sets the column
        /// order on the sheet, and the occurrence indexes FillClaims uses for Description, Name and
        /// Diagnosis Text depend on that order.
        /// </summary>
        private void InitializeColumns()
        {
            _claimsColumns = new List<ExcelWorksheetColumn>
            {
                new ExcelWorksheetColumn {Title = CLAIM_ID_COLUMN},
                new ExcelWorksheetColumn {Title = STATUS_COLUMN},
                new ExcelWorksheetColumn {Title = STATUS_DESCRIPTION_COLUMN, Width = 50},
                new ExcelWorksheetColumn {Title = PATIENT_COLUMN},
                new ExcelWorksheetColumn {Title = MEMBER_ID_COLUMN},
                new ExcelWorksheetColumn {Title = MRN_COLUMN},
                new ExcelWorksheetColumn {Title = PLAN_COLUMN},
                new ExcelWorksheetColumn {Title = PAYER_COLUMN},
                new ExcelWorksheetColumn {Title = TPA_COLUMN},
                new ExcelWorksheetColumn
                {
                    Title = TOTAL_CLAIMED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = TOTAL_DISPENSED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = TOTAL_PATIENT_SHARE_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = ENCOUNTER_START_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Center,
                        NumberFormat = "dd-MMM-yyyy HH:mm"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = SUBMISSION_DATE_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Center,
                        NumberFormat = "dd-MMM-yyyy HH:mm"
                    }
                },
                new ExcelWorksheetColumn {Title = RX_NUMBER_COLUMN},
                new ExcelWorksheetColumn {Title = FILL_COUNTER_COLUMN},
                new ExcelWorksheetColumn {Title = ACTIVITY_ID_COLUMN},
                new ExcelWorksheetColumn { Title = PRIOR_AUTH_ID_COLUMN },
                new ExcelWorksheetColumn { Title = FAILURE_REASON_COLUMN },
                new ExcelWorksheetColumn { Title = FAILURE_DESCRIPTION_COLUMN, Width = 50 },
                new ExcelWorksheetColumn
                {
                    Title = PATIENT_SHARE_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = CLAIMED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = DISPENSED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = START_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Center,
                        NumberFormat = "dd-MMM-yyyy HH:mm"
                    }
                },
                new ExcelWorksheetColumn {Title = TYPE_COLUMN},
                new ExcelWorksheetColumn {Title = CODE_COLUMN},
                new ExcelWorksheetColumn {Title = DESCRIPTION_COLUMN, Width = 70},
                new ExcelWorksheetColumn {Title = DISPENSED_CODE_COLUMN},
                new ExcelWorksheetColumn {Title = DESCRIPTION_COLUMN, Width = 70},
                new ExcelWorksheetColumn
                {
                    Title = QUANTITY_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.0000"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = DISPENSED_QUANTITY_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.0000"
                    }
                },
                new ExcelWorksheetColumn {Title = ORDERING_CLINICIAN_COLUMN},
                new ExcelWorksheetColumn {Title = NAME_COLUMN},
                new ExcelWorksheetColumn {Title = DISPENSED_ORDERING_CLINICIAN_COLUMN},
                new ExcelWorksheetColumn {Title = NAME_COLUMN},
                new ExcelWorksheetColumn {Title = PERFORMING_CLINICIAN_COLUMN},
                new ExcelWorksheetColumn {Title = NAME_COLUMN},
                new ExcelWorksheetColumn {Title = PRINCIPAL_DIAGNOSIS_COLUMN},
                new ExcelWorksheetColumn {Title = DIAGNOSIS_TEXT_COLUMN}
            };

            // Appends ten title pairs, giving Diagnosis Text eleven occurrences in all with the
            // principal one above.
            for (int i = 1; i < 11; i++)
            {
                _claimsColumns.Add(new ExcelWorksheetColumn { Title = string.Format("{0} {1}", SECONDARY_DIAGNOSIS_COLUMN, i) });
                _claimsColumns.Add(new ExcelWorksheetColumn { Title = DIAGNOSIS_TEXT_COLUMN });
            }

            // Rule ID alone gets right alignment; the other validation columns use the manager's
            // defaults.
            _validationMessagesColumns = new List<ExcelWorksheetColumn>
            {
                new ExcelWorksheetColumn { Title = TYPE_COLUMN },
                new ExcelWorksheetColumn
                {
                    Title = RULE_ID_COLUMN, CellStyle = new CellStyle { HorizontalAlignment = HorizontalAlignmentStyle.Right }
                },
                new ExcelWorksheetColumn { Title = OBJECT_NAME_COLUMN },
                new ExcelWorksheetColumn { Title = FIELD_NAME_COLUMN},
                new ExcelWorksheetColumn { Title = FIELD_VALUE_COLUMN },
                new ExcelWorksheetColumn { Title = ADD_REF_COLUMN },
                new ExcelWorksheetColumn { Title = MESSAGE_COLUMN },
            };
        }

        /// <summary>
        /// Builds a reduced claims layout without the totals, encounter and submission dates,
        /// failure columns, performing clinician and diagnoses. It leaves
        /// _validationMessagesColumns as it was, since this report writes no validation sheet.
        /// </summary>
        private void InitializeColumnsForClaimedDispensedReport()
        {
            _claimsColumns = new List<ExcelWorksheetColumn>
            {
                new ExcelWorksheetColumn {Title = CLAIM_ID_COLUMN},
                new ExcelWorksheetColumn {Title = STATUS_COLUMN},
                new ExcelWorksheetColumn {Title = STATUS_DESCRIPTION_COLUMN, Width = 50},
                new ExcelWorksheetColumn {Title = PATIENT_COLUMN},
                new ExcelWorksheetColumn {Title = MEMBER_ID_COLUMN},
                new ExcelWorksheetColumn {Title = MRN_COLUMN},
                new ExcelWorksheetColumn {Title = PLAN_COLUMN},
                new ExcelWorksheetColumn {Title = PAYER_COLUMN},
                new ExcelWorksheetColumn {Title = TPA_COLUMN},
            
                new ExcelWorksheetColumn { Title = RX_NUMBER_COLUMN },
                new ExcelWorksheetColumn { Title = FILL_COUNTER_COLUMN },
                new ExcelWorksheetColumn { Title = ACTIVITY_ID_COLUMN },
                new ExcelWorksheetColumn { Title = PRIOR_AUTH_ID_COLUMN },
                new ExcelWorksheetColumn
                {
                    Title = PATIENT_SHARE_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = CLAIMED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = DISPENSED_AMOUNT_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.00"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = START_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Center,
                        NumberFormat = "dd-MMM-yyyy HH:mm"
                    }
                },
                new ExcelWorksheetColumn {Title = TYPE_COLUMN},
                new ExcelWorksheetColumn {Title = CODE_COLUMN},
                new ExcelWorksheetColumn {Title = DESCRIPTION_COLUMN, Width = 70},
                new ExcelWorksheetColumn {Title = DISPENSED_CODE_COLUMN},
                new ExcelWorksheetColumn {Title = DESCRIPTION_COLUMN, Width = 70},
                new ExcelWorksheetColumn
                {
                    Title = QUANTITY_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.0000"
                    }
                },
                new ExcelWorksheetColumn
                {
                    Title = DISPENSED_QUANTITY_COLUMN,
                    CellStyle = new CellStyle
                    {
                        HorizontalAlignment = HorizontalAlignmentStyle.Right,
                        NumberFormat = "#,##0.0000"
                    }
                },
                new ExcelWorksheetColumn {Title = ORDERING_CLINICIAN_COLUMN},
                new ExcelWorksheetColumn {Title = NAME_COLUMN},
                new ExcelWorksheetColumn {Title = DISPENSED_ORDERING_CLINICIAN_COLUMN},
                new ExcelWorksheetColumn {Title = NAME_COLUMN}
            };
        }
    }
}
