/*
 * Turns an Excel workbook of KSA encounter submissions into post office transactions. Parse reads
 * the Encounters worksheet first, building one KsaPostOfficeTransaction that holds one
 * KsaRootObject for each row that has a sender or receiver. It then passes rows from the optional
 * Diagnoses and Activities worksheets to TransactionHelper, together with that transaction list
 * and an IdTables instance built from the same file, and hands the list to MergeTransactions for
 * the result. GenerateSummaryTable flattens the encounters of already built transactions into
 * summary rows. The diagnosis and activity steps use the id tables that Parse sets, so they must
 * run after that assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Aladdin;
using Galvelin.Connect.Aladdin.Services;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using Humanizer;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    /// <summary>
    /// Submission handler for the KSA encounter sub-type, relying on the base class for FileInfo
    /// and the validation error repository passed to its constructor.
    /// </summary>
    public class KsaEncounterSubmission : TransactionManager
    {
        /// <summary>
        /// Set at the start of every Parse call and passed to the diagnosis and activity steps, so
        /// it holds no value until Parse has run.
        /// </summary>
        private IdTables _idTables;

        public KsaEncounterSubmission(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors)
            : base(
                excelFileInfo, errors)
        {
        }
        /// <summary>
        /// Encounters must be read before diagnoses and activities, because the latter two steps
        /// receive the encounter transaction list and attach their rows to it.
        /// </summary>
        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors,
            string parentDir = null)
        {
            // Rebuilt on each call, so a second Parse on the same instance does not reuse tables
            // from an earlier file.
            _idTables = new IdTables(FileInfo , SubTransactionTypeEnum.KsaEncounterSubmission);
            var encounters = GetEncounters(verificationErrors);
            GetDiagnoses(encounters, verificationErrors);
            // Runs after GetDiagnoses, and AddActivity is given the Diagnoses worksheet (or null)
            // alongside the shared transaction list.
            GetActivity(encounters, verificationErrors);

            // The per-row transactions from GetEncounters go into MergeTransactions as they are;
            // any combining of rows happens there.
            return TransactionHelper.MergeTransactions(SubTransactionTypeEnum.KsaEncounterSubmission, encounters);

        }

        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            // A null or empty input gives null, not an empty list, so callers must handle a null
            // table.
            if (transactions.IsNullOrEmpty())
            {
                return null;
            }

            // Each transaction is cast to KsaPostOfficeTransaction, which throws
            // InvalidCastException for any other subtype; every root object becomes one row, so
            // two transactions with one and three encounters yield four rows, and Type is shown as
            // Humanizer text.
            return transactions.SelectMany(transaction => ((KsaPostOfficeTransaction)transaction).RootObjects,
                                           (transaction, encounter) => new TableItemSummaryEs()
                                           {
                                               EncounterId = (string)encounter.Id,
                                               ProviderCode = (string)encounter.ProviderCode,
                                               PatientId = (string)encounter.PatientId,
                                               Type = encounter.Type.Value.Humanize(),
                                               Start = encounter.Start.ToString(),
                                               End = encounter.End.ToString(),
                                           }).ToList();
        }
        /// <summary>
        /// Returns one transaction per qualifying row, each already holding its encounter through
        /// AddRootObject; date cells report problems to verificationErrors.
        /// </summary>
        private IList<PostOfficeTransaction> GetEncounters(IVerificationErrorsRepository verificationErrors)
        {
            var tempTransactions = new List<PostOfficeTransaction>();

            var encountersWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Encounters);

            // Index 0 is never read, and rows run up to but not including Rows.Count.
            for (int i = 1; i < encountersWorksheet.ExcelWorksheet.Rows.Count; i++)
            {
                Sourceable<string, string> senderId = FileInfo.GetStringCell(encountersWorksheet, i, HeaderResources.SenderId);
                Sourceable<string, string> receiverId = FileInfo.GetStringCell(encountersWorksheet, i, HeaderResources.ReceiverId);

                // A row is used when either the sender or the receiver is filled; a row with both
                // blank is skipped even if its encounter cells hold data.
                if (!senderId.Value.IsNullOrEmpty() || !receiverId.Value.IsNullOrEmpty())
                {
                    // A new transaction is made for every qualifying row, even when sender and
                    // receiver repeat those of an earlier row.
                    var transaction = new KsaPostOfficeTransaction()
                    {
                        SenderId = senderId,
                        ReceiverId = receiverId,
                    };
                    // The transaction is listed before its encounter is attached, and the same
                    // object is then passed to AddRootObject.
                    tempTransactions.Add(transaction);

                    // String cells go through ToSourceable extension methods for coded fields,
                    // country columns through ToNormalizedCountryCode, date columns through
                    // GetDateTimeCell with the error repository, and numeric columns through
                    // GetIntCell.
                    var encounter = new KsaRootObject()
                    {
                        //Encounter
                        Id = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.EncounterId),
                        ProviderCode = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.ProviderCode),
                        ProviderType = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.ProviderType).Value.ToSourceableProviderType(),
                        NationalId = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.NationalId),
                        PatientId = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.PatientId),
                        BirthDate = FileInfo.GetDateTimeCell(encountersWorksheet, i, KsaEncounterRes.BirthDate, verificationErrors),
                        BirthCountry = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.BirthCountry).ToNormalizedCountryCode(),
                        Gender = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Gender).Value.ToSourceableGender(),
                        Nationality = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Nationality).ToNormalizedCountryCode(),
                        ResidenceCountry = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.ResidenceCountry).ToNormalizedCountryCode(),
                        ResidenceCity = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.ResidenceCity),
                        Religion = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Religion).Value.ToSourceableReligion(),
                        PilgrimType = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.PilgrimType).Value.ToSourceablePilgrimType(),
                        MaritalStatus = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.MaritalStatus).Value.ToSourceableMaritalStatus(),
                        Occupation = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Occupation).Value.ToSourceableOccupation(),
                        MobileNumber = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.MobileNumber),
                        Type = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Type).Value.ToSourcableEncounterType(),
                        AdmissionType = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.AdmissionType).Value.ToSourceableAdmissionType(),
                        EmergencyArrivalCode = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.EmergencyArrivalCode).Value.ToSourceableEmergencyArrivalCode(),
                        CareType = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.CareType).Value.ToSourceableCareType(),
                        Start = FileInfo.GetDateTimeCell(encountersWorksheet, i, KsaEncounterRes.Start, verificationErrors),
                        End = FileInfo.GetDateTimeCell(encountersWorksheet, i, KsaEncounterRes.End, verificationErrors),
                        TriageDate = FileInfo.GetDateTimeCell(encountersWorksheet, i, KsaEncounterRes.TriageDate, verificationErrors),
                        TriageCategory = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.TriageCategory).Value.ToSourcableTriageCategory(),
                        PatientPrimaryEligibility = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.PatientPrimaryEligibility).Value.ToSourceablePatientPrimaryEligibilty(),
                        ServiceEventType = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.ServiceEventType).Value.ToSourceableServiceEventType(),
                        EmergencyServiceStart = FileInfo.GetDateTimeCell(encountersWorksheet, i, KsaEncounterRes.EmergencyServiceStart, verificationErrors),
                        EmergencyWaitingTime = FileInfo.GetIntCell(encountersWorksheet, i, KsaEncounterRes.EmergencyWaitingTime),
                        AdmissionSpecialty = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.AdmissionSpecialty),
                        AdmissionWeight = FileInfo.GetIntCell(encountersWorksheet, i, KsaEncounterRes.AdmissionWeight),
                        IntendedLos = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.IntendedLos).Value.ToSourceableIntendedLos(),
                        LeaveDuration = FileInfo.GetIntCell(encountersWorksheet, i, KsaEncounterRes.LeaveDuration),
                        DischargeMode = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.DischargeMode).Value.ToSourceableDischargeModeEnum(),
                        EmergencyDispositionCode = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.EmergencyDispositionCode).Value.ToSourceableEmergencyDispositionCode(),
                        DischargeSpecialty = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.DischargeSpecialty),
                        EmergencyMajorDiagnosticBlock = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.EmergencyMajorDiagnosticBlock),
                        Mdc = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Mdc),
                        Pccl = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.Pccl).Value.ToSourceablePccl(),
                        CodeSetEdition = FileInfo.GetStringCell(encountersWorksheet, i, KsaEncounterRes.CodeSetEdition).Value.ToSourceableCodeSetEdition()
                    };
                    // Links the encounter to this row's transaction under the KSA encounter
                    // sub-type.
                    TransactionHelper.AddRootObject(transaction, encounter, SubTransactionTypeEnum.KsaEncounterSubmission);
                }
            }

            return tempTransactions;
        }

        /// <summary>
        /// Builds a KsaDiagnosis for each qualifying Diagnoses row and leaves its placement among
        /// the encounters to TransactionHelper.AddDiagnosis.
        /// </summary>
        private void GetDiagnoses(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            // The Diagnoses worksheet is optional; without it no diagnoses are added and the
            // encounters stay as read.
            if (!FileInfo.CheckWorksheetPresent(WorksheetResources.Diagnoses))
            {
                return;
            }

            var encountersWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Encounters);
            var diagnosesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses);
            // The Activities worksheet may be absent, in which case AddDiagnosis receives null for
            // it.
            var activitiesWorksheet = FileInfo.CheckWorksheetPresent(WorksheetResources.Activities) ? FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities) : null;

            for (int i = 1; i < diagnosesWorksheet.ExcelWorksheet.Rows.Count; i++)
            {
                Sourceable<string, string> encounterId = FileInfo.GetStringCell(diagnosesWorksheet, i, KsaEncounterRes.EncounterId);
                Sourceable<string, string> code = FileInfo.GetStringCell(diagnosesWorksheet, i, KsaDiagnosisRes.Code);

                // A row counts if it has an encounter id or a diagnosis code, so a code with no
                // encounter id is still passed on.
                if (!encounterId.Value.IsNullOrEmpty() || !code.Value.IsNullOrEmpty())
                {
                    // The code is passed through ToAlphaNumericOnly here, while activity codes
                    // below are kept as read from the cell.
                    var diagnosis = new KsaDiagnosis()
                    {
                        Type = FileInfo.GetStringCell(diagnosesWorksheet, i, KsaDiagnosisRes.Type).Value.ToSourcableDiagnosisType(),
                        Code = code.ToAlphaNumericOnly(),
                        ConditionOnsetFlag = FileInfo.GetStringCell(diagnosesWorksheet, i, KsaDiagnosisRes.ConditionOnsetFlag).Value.ToSourcableConditionOnsetFlag(),
                    };
                    // The encounter id is cast to a plain string; the match to an encounter and
                    // any resulting verification errors come from AddDiagnosis using the id tables
                    // and both other worksheets.
                    TransactionHelper.AddDiagnosis(transactions, diagnosis, SubTransactionTypeEnum.KsaEncounterSubmission, (string)encounterId, _idTables, encountersWorksheet, activitiesWorksheet, verificationErrors);
                }
            }
        }

        /// <summary>
        /// Mirrors GetDiagnoses for the Activities worksheet, building a KsaActivity for each
        /// qualifying row and leaving its placement to TransactionHelper.AddActivity.
        /// </summary>
        private void GetActivity(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            // Without an Activities worksheet the method returns at once and no activities are
            // added.
            if (!FileInfo.CheckWorksheetPresent(WorksheetResources.Activities))
            {
                return;
            }

            var encountersWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Encounters);
            // The Diagnoses worksheet is fetched only when present; otherwise AddActivity receives
            // null.
            var diagnosesWorksheet = FileInfo.CheckWorksheetPresent(WorksheetResources.Diagnoses) ? FileInfo.GetExcelWorksheetInfo(WorksheetResources.Diagnoses) : null;
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            // As with the other sheets, index 0 is skipped and reading stops before Rows.Count.
            for (var i = 1; i < activitiesWorksheet.ExcelWorksheet.Rows.Count; i++)
            {
                Sourceable<string, string> encounterId = FileInfo.GetStringCell(activitiesWorksheet, i, KsaEncounterRes.EncounterId);
                Sourceable<string, string> activityId = FileInfo.GetStringCell(activitiesWorksheet, i, KsaActivityRes.ActivityId);

                // A row is used when it has an encounter id or an activity id; rows with both
                // blank are ignored.
                if (!encounterId.Value.IsNullOrEmpty() || !activityId.Value.IsNullOrEmpty())
                {
                    var activity = new KsaActivity()
                    {
                        Id = activityId,
                        Type = FileInfo.GetStringCell(activitiesWorksheet, i, KsaActivityRes.Type).Value.ToSourcableActivityType(),
                        Code = FileInfo.GetStringCell(activitiesWorksheet, i, KsaActivityRes.Code),
                        Quantity = FileInfo.GetIntCell(activitiesWorksheet, i, KsaActivityRes.Quantity),
                        OrderingClinicianCode = FileInfo.GetStringCell(activitiesWorksheet, i, KsaActivityRes.OrderingClinicianCode),
                    };
                    // The activity is handed over with its encounter id as a string, the shared id
                    // tables and both other worksheets, so matching and error reporting happen
                    // inside AddActivity.
                    TransactionHelper.AddActivity(transactions, activity, SubTransactionTypeEnum.KsaEncounterSubmission, (string)encounterId, _idTables, encountersWorksheet, diagnosesWorksheet, verificationErrors);
                }
            }
        }
    }
}
