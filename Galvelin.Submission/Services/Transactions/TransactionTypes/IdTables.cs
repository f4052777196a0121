/*
 * Reads identifier columns from an Excel file's claim or encounter, diagnosis and activity
 * worksheets into in-memory lists once, at construction, and then answers whether a given
 * identifier appears in each list. Init uses the transaction type to choose which worksheets and
 * columns ReadIdTable reads. The Check methods then scan those lists one item at a time. A list
 * stays null when its worksheet is absent or when the transaction type never reads it.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    public class IdTables
    {
        /// <summary>
        /// True only when the diagnoses list was loaded; it stays null for the remittance types,
        /// for types not handled in Init, or when the Diagnoses worksheet is missing.
        /// </summary>
        public bool IsDiagnosesPresents => _diagnoses != null;

        private List<IdItem> _claims;

        private List<IdItem> _diagnoses;

        private List<IdItem> _activities;

        public IdTables(IExcelFileManager fileInfo, SubTransactionTypeEnum transactionType)
        {
            Init(fileInfo, transactionType);
        }

        public bool CheckClaims(string id)
        {
            return _claims.Any(x => x.Id1 == id);
        }

        public bool CheckDiagnoses(string id)
        {
            return _diagnoses.Any(x => x.Id1 == id);
        }

        /// <summary>
        /// With id2 null only the first id is compared, so "C1" matches any activity row of C1,
        /// while ("C1", "A7") needs both. Where Init read no second column, Id2 is null in every
        /// item, so a call that passes id2 finds no match.
        /// </summary>
        public bool CheckActivities(string id1, string id2 = null)
        {
            return id2 != null ? _activities.Any(x => x.Id1 == id1 && x.Id2 == id2) : _activities.Any(x => x.Id1 == id1);
        }

        private void Init(IExcelFileManager fileInfo, SubTransactionTypeEnum transactionType)
        {
            // Transaction types without a case here leave all three lists null.
            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    _claims = ReadIdTable(fileInfo, WorksheetResources.Claims, HaadClaimRes.ClaimId);
                    _diagnoses = ReadIdTable(fileInfo, WorksheetResources.Diagnoses, HaadClaimRes.ClaimId);
                    _activities = ReadIdTable(fileInfo, WorksheetResources.Activities, HaadClaimRes.ClaimId, HaadActivityRes.ActivityId);
                    break;
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    _claims = ReadIdTable(fileInfo, WorksheetResources.Claims, HaadClaimRes.ClaimId);
                    _activities = ReadIdTable(fileInfo, WorksheetResources.Activities, HaadClaimRes.ClaimId);
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    _claims = ReadIdTable(fileInfo, WorksheetResources.Claims, HaadClaimRes.ClaimId);
                    _diagnoses = ReadIdTable(fileInfo, WorksheetResources.Diagnoses, HaadClaimRes.ClaimId);
                    _activities = ReadIdTable(fileInfo, WorksheetResources.Activities, HaadClaimRes.ClaimId, HaadActivityRes.ActivityId);
                    break;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    _claims = ReadIdTable(fileInfo, WorksheetResources.Claims, HaadClaimRes.ClaimId);
                    _activities = ReadIdTable(fileInfo, WorksheetResources.Activities, HaadClaimRes.ClaimId);
                    break;
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    _claims = ReadIdTable(fileInfo, WorksheetResources.Encounters, KsaEncounterRes.EncounterId);
                    _diagnoses = ReadIdTable(fileInfo, WorksheetResources.Diagnoses, KsaEncounterRes.EncounterId);
                    _activities = ReadIdTable(fileInfo, WorksheetResources.Activities, KsaEncounterRes.EncounterId);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the worksheet is missing, which is how the lists end up null.
        /// </summary>
        private static List<IdItem> ReadIdTable(IExcelFileManager fileInfo, string worksheetName, string IdColumnName1, string IdColumnName2 = null)
        {
            if (!fileInfo.CheckWorksheetPresent(worksheetName)) return null;
            WorksheetInfo excelWorksheetInfo = fileInfo.GetExcelWorksheetInfo(worksheetName);

            var retTable = new List<IdItem>();

            // Starts at 1, so row 0 of the worksheet is never read as data.
            for (var i = 1; i < excelWorksheetInfo.ExcelWorksheet.Rows.Count; i++)
            {
                var row = new IdItem { Id1 = (string)fileInfo.GetStringCell(excelWorksheetInfo, i, IdColumnName1) };
                // Without a second column name, Id2 stays null.
                if (!IdColumnName2.IsNullOrEmpty()) row.Id2 = (string)fileInfo.GetStringCell(excelWorksheetInfo, i, IdColumnName2);
                // A row is kept if either id is non-empty; rows where both are empty are dropped.
                if (!row.Id1.IsNullOrEmpty() || !row.Id2.IsNullOrEmpty()) retTable.Add(row);
            }

            return retTable;
        }

        /// <summary>
        /// One worksheet row reduced to the values of its one or two id columns.
        /// </summary>
        private class IdItem
        {
            public string Id1;
            public string Id2;
        }
    }
}
