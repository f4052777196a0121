/*
 * Reads member register rows from every .xlsx workbook in one folder and turns each data row into
 * a MemberRegisterRecord. The constructor fixes the folder, and GetAllMemberRegisterRecords opens
 * each workbook's worksheet, builds a header-name-to-column map for that sheet and passes each
 * data row to ParseMemberRow. Each field of a record is a Sourceable that keeps the raw cell
 * value, and for typed fields also a parsed value: dates, integers, decimals or enums. Both
 * feedback methods take their arguments and do nothing.
 */
using Galvelin.Common;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Entities;
using Galvelin.Connect.Obtatia.Service.Post;
using Galvelin.Connect.Obtatia.Service.Repository;
using Galvelin.Connect.Services.Obtatia.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Excel
{
    /// <summary>
    /// Marked Obsolete, so any code that still uses this type gets a compiler warning; the
    /// interface contract is still met in full.
    /// </summary>
    [Obsolete("ExcelMemberRegisterRepository is obsolete and not used anymore")]
    public class ExcelMemberRegisterRepository : IMemberRegisterRepository
    {
        public ExcelMemberRegisterRepository(string memberRegisterFolder)
        {
            // Null and empty strings both raise ArgumentNullException; a whitespace-only path
            // passes this check.
            if (string.IsNullOrEmpty(memberRegisterFolder))
                throw new ArgumentNullException("memberRegisterFolder");

            // DirectoryInfo does not check that the folder exists, so a missing folder only fails
            // later, when the files are listed.
            _memberRegisterFolder = new DirectoryInfo(memberRegisterFolder);
        }

        public List<MemberRegisterRecord> GetAllMemberRegisterRecords()
        {
            var _records = new List<MemberRegisterRecord>();
            // One try covers every file. An error in any file, or a folder that does not exist, is
            // logged and thrown on, so the caller never takes a partial list for the whole.
            try
            {
                // Records from each workbook are appended in the order the file system lists the
                // files, which the code does not sort.
                foreach (var file in _memberRegisterFolder.EnumerateFiles("*.xlsx"))
                {
                    var sheet = new SpreadsheetManager().GetWorksheet(file.FullName);
                    // The column map is built once per workbook, so each file may place its header
                    // columns in a different order.
                    var columnMap = new WorksheetColumnMap(sheet);

                    // LastRowIndex is zero-based and includes the header row, so after skipping
                    // the header it equals the number of data rows: with a header and three data
                    // rows it is 3, and Skip(1).Take(3) yields rows 1 to 3.
                    var cellRange = sheet.GetUsedCellRange(true);
                    // AddRange enumerates the lazy Select at once, so any parse error in
                    // ParseMemberRow is raised inside the try and reaches the catch below.
                    _records.AddRange(sheet
                        .Rows.Skip(1) // templates have first row as header row.
                        .Take(cellRange.LastRowIndex)
                        .Select(x => ParseMemberRow(x, file.Name, columnMap)));
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() writes the type, message, inner exceptions and stack trace, not
                // just the message.
                Galvelin.Common.Services.LoggingService.Log.Error(ex.ToString());
                // A bare throw rethrows the same exception with its original stack trace intact.
                throw;
            }

            // If the folder holds no .xlsx files, the result is an empty list, not null.
            return _records;
        }

        /// <summary>
        /// Both feedback calls accept and discard their arguments, so calling them has no effect on
        /// this repository's state.
        /// </summary>
        public void MemberRegisterSuccessFeedback(string fileId, string transactionId, string postOfficeId, DateTime uploadDate)
        {
            // do nothing at moment because uploading from windows service returns no feedback.
        }

        public void MemberRegisterFailureFeedback(string fileId)
        {
            // do nothing at moment because uploading from windows service returns no feedback.
        }

        /// <summary>
        /// Reads one data row into a record by looking up each field's column through the header
        /// map and taking that cell's Value. String fields keep only the raw value. Typed fields
        /// also store a parsed value. The column index is resolved again for each cell read, so a
        /// header present in the map but absent from a row's cells is a problem only for that cell.
        /// </summary>
        private MemberRegisterRecord ParseMemberRow(GemBox.Spreadsheet.ExcelRow row, string sourceFileName, WorksheetColumnMap columnMap)
        {
            var record = new MemberRegisterRecord();
            // A new GUID is made on every parse, so reading the same workbook twice gives the same
            // rows different UniqueIds.
            record.UniqueId = Guid.NewGuid().ToString();
            // Only the file name is stored, not the folder path.
            record.SourceFileName = sourceFileName;

            // String fields pass the raw cell object alone, with no conversion done here.
            record.SenderId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(SENDER_ID_COL)].Value);
            record.MemberId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(MEMBER_ID_COL)].Value);
            record.PersonFirstName = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_FIRST_NAME_COL)].Value);
            record.PersonSecondName = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_SECOND_NAME_COL)].Value);
            record.PersonFamilyName = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_FAMILY_NAME_COL)].Value);
            record.PersonContactNumber = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_CONTACT_NUMBER_COL)].Value);
            // Dates are parsed day first, then month, then a four-digit year, using
            // DATE_TIME_FORMAT.
            record.PersonBirthDate = new Sourceable<DateTime?>(row.Cells[columnMap.GetColumnIndex(PERSON_BIRTH_DATE_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_BIRTH_DATE_COL)].Value.ToNullableDateTime(DATE_TIME_FORMAT));
            // An empty gender cell becomes the enum value -1; otherwise the cell's
            // invariant-culture text is converted with ToEnum and cast through int.
            record.PersonGender = new Sourceable<PersonGenderEnum>(row.Cells[columnMap.GetColumnIndex(PERSON_GENDER_COL)].Value, (PersonGenderEnum)(row.Cells[columnMap.GetColumnIndex(PERSON_GENDER_COL)].Value == null ? -1 : (int)row.Cells[columnMap.GetColumnIndex(PERSON_GENDER_COL)].Value.ToInvariantString().ToEnum<PersonGenderEnum>()));
            record.PersonNationality = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_NATIONALITY_COL)].Value);
            record.PersonPassportNumber = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_PASSPORT_NUMBER_COL)].Value);
            // This and the other enum fields below follow the same rule: a null cell maps to -1
            // cast to the enum, and any other value is converted from its invariant text.
            record.PersonMaritalStatus = new Sourceable<PersonMaritalStatusEnum>(row.Cells[columnMap.GetColumnIndex(PERSON_MARITAL_STATUS_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_MARITAL_STATUS_COL)].Value == null ? (PersonMaritalStatusEnum)(-1) : row.Cells[columnMap.GetColumnIndex(PERSON_MARITAL_STATUS_COL)].Value.ToInvariantString().ToEnum<PersonMaritalStatusEnum>());
            record.PersonEmail = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_EMAIL_COL)].Value);
            record.PersonEmirate = new Sourceable<PersonEmirateEnum>(row.Cells[columnMap.GetColumnIndex(PERSON_EMIRATE_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_EMIRATE_COL)].Value == null ? (PersonEmirateEnum)(-1) : row.Cells[columnMap.GetColumnIndex(PERSON_EMIRATE_COL)].Value.ToInvariantString().ToEnum<PersonEmirateEnum>());
            // Location cells are kept as nullable integers through ToNullableInteger.
            record.PersonResidentialLocation = new Sourceable<int?>(row.Cells[columnMap.GetColumnIndex(PERSON_RESIDENTIAL_LOCATION_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_RESIDENTIAL_LOCATION_COL)].Value.ToNullableInteger());
            record.PersonWorkLocation = new Sourceable<int?>(row.Cells[columnMap.GetColumnIndex(PERSON_WORK_LOCATION_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_WORK_LOCATION_COL)].Value.ToNullableInteger());
            record.PersonSalary = new Sourceable<PersonSalaryBracketEnum>(row.Cells[columnMap.GetColumnIndex(PERSON_SALARY_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_SALARY_COL)].Value == null ? (PersonSalaryBracketEnum)(-1) : row.Cells[columnMap.GetColumnIndex(PERSON_SALARY_COL)].Value.ToInvariantString().ToEnum<PersonSalaryBracketEnum>());
            record.PersonCommission = new Sourceable<PersonCommissionEnum>(row.Cells[columnMap.GetColumnIndex(PERSON_COMMISSION_COL)].Value, row.Cells[columnMap.GetColumnIndex(PERSON_COMMISSION_COL)].Value == null ? (PersonCommissionEnum)(-1) : row.Cells[columnMap.GetColumnIndex(PERSON_COMMISSION_COL)].Value.ToInvariantString().ToEnum<PersonCommissionEnum>());
            record.PersonEmiratesIdNumber = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_EMIRATES_ID_NUMBER_COL)].Value);
            record.PersonUidNumber = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_UID_NUMBER_COL)].Value);
            // Unlike the other enum fields, an empty relation cell maps to 0 rather than -1.
            record.MemberRelation = new Sourceable<MemberRelationEnum>(row.Cells[columnMap.GetColumnIndex(MEMBER_RELATION_COL)].Value, (MemberRelationEnum)(row.Cells[columnMap.GetColumnIndex(MEMBER_RELATION_COL)].Value == null ? 0 : (int)row.Cells[columnMap.GetColumnIndex(MEMBER_RELATION_COL)].Value.ToInvariantString().ToEnum<MemberRelationEnum>()));
            record.MemberRelationTo = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(MEMBER_RELATION_TO_COL)].Value);
            record.PersonPayerId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(PERSON_PAYER_ID_COL)].Value);
            record.ContractProductOrigin = new Sourceable<ContractProductOriginEnum>(row.Cells[columnMap.GetColumnIndex(CONTRACT_PRODUCT_ORIGIN_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_PRODUCT_ORIGIN_COL)].Value == null ? (ContractProductOriginEnum)(-1) : row.Cells[columnMap.GetColumnIndex(CONTRACT_PRODUCT_ORIGIN_COL)].Value.ToInvariantString().ToEnum<ContractProductOriginEnum>());
            record.ContractProductCode = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(CONTRACT_PRODUCT_CODE_COL)].Value);
            record.ContractProductId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(CONTRACT_PRODUCT_ID_COL)].Value);
            record.ContractPolicyId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(CONTRACT_POLICY_ID_COL)].Value);
            record.ContractTopUpPolicy = new Sourceable<TopUpPolicyEnum>(row.Cells[columnMap.GetColumnIndex(CONTRACT_TOP_UP_POLICY_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_TOP_UP_POLICY_COL)].Value == null ? (TopUpPolicyEnum)(-1) : row.Cells[columnMap.GetColumnIndex(CONTRACT_TOP_UP_POLICY_COL)].Value.ToInvariantString().ToEnum<TopUpPolicyEnum>());
            record.ContractEnrollmentDate = new Sourceable<DateTime?>(row.Cells[columnMap.GetColumnIndex(CONTRACT_ENROLLMENT_DATE_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_ENROLLMENT_DATE_COL)].Value.ToNullableDateTime(DATE_TIME_FORMAT));
            record.ContractDeletionDate = new Sourceable<DateTime?>(row.Cells[columnMap.GetColumnIndex(CONTRACT_DELETION_DATE_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_DELETION_DATE_COL)].Value.ToNullableDateTime(DATE_TIME_FORMAT));
            // Both premium columns go through ToNullableDecimalWithRounding into nullable
            // decimals.
            record.ContractGrossPremium = new Sourceable<decimal?>(row.Cells[columnMap.GetColumnIndex(CONTRACT_GROSS_PREMIUM_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_GROSS_PREMIUM_COL)].Value.ToNullableDecimalWithRounding());
            record.ContractActualPremium = new Sourceable<decimal?>(row.Cells[columnMap.GetColumnIndex(CONTRACT_ACTUAL_PREMIUM_COL)].Value, row.Cells[columnMap.GetColumnIndex(CONTRACT_ACTUAL_PREMIUM_COL)].Value.ToNullableDecimalWithRounding());
            record.EstablishmentEntityType = new Sourceable<EstablishmentEntityTypeEnum>(row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_ENTITY_TYPE_COL)].Value, row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_ENTITY_TYPE_COL)].Value == null ? (EstablishmentEntityTypeEnum)(-1) : row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_ENTITY_TYPE_COL)].Value.ToInvariantString().ToEnum<EstablishmentEntityTypeEnum>());
            record.EstablishmentEntityId = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_ENTITY_ID_COL)].Value);
            record.EstablishmentContactNumber = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_CONTACT_NUMBER_COL)].Value);
            record.EstablishmentEmail = new Sourceable<string>(row.Cells[columnMap.GetColumnIndex(ESTABLISHMENT_EMAIL_COL)].Value);

            // The record is returned whether or not any parsed value came out null or -1; no
            // validation happens here.
            return record;
        }

        #region Private fields

        /// <summary>
        /// Set once in the constructor and only read when the files are listed.
        /// </summary>
        readonly DirectoryInfo _memberRegisterFolder;
        /// <summary>
        /// Day, month and year order is fixed; a month-first cell is read with its day and month
        /// swapped or fails to parse.
        /// </summary>
        const string DATE_TIME_FORMAT = "dd/MM/yyyy";
        /// <summary>
        /// These constants are the header texts that WorksheetColumnMap resolves to column indexes;
        /// renaming one means each workbook must carry the new header text.
        /// </summary>
        const string SENDER_ID_COL = "SenderID";
        const string MEMBER_ID_COL = "MemberID";
        const string PERSON_FIRST_NAME_COL = "PersonFirstName";
        const string PERSON_SECOND_NAME_COL = "PersonSecondName";
        const string PERSON_FAMILY_NAME_COL = "PersonFamilyName";
        const string PERSON_CONTACT_NUMBER_COL = "PersonContactNumber";
        const string PERSON_BIRTH_DATE_COL = "PersonBirthDate";
        const string PERSON_GENDER_COL = "PersonGender";
        const string PERSON_NATIONALITY_COL = "PersonNationality";
        const string PERSON_PASSPORT_NUMBER_COL = "PersonPassportNumber";
        const string PERSON_MARITAL_STATUS_COL = "PersonMaritalStatus";
        const string PERSON_EMAIL_COL = "PersonEmail";
        const string PERSON_EMIRATE_COL = "PersonEmirate";
        const string PERSON_RESIDENTIAL_LOCATION_COL = "PersonResidentialLocation";
        const string PERSON_WORK_LOCATION_COL = "PersonWorkLocation";
        const string PERSON_SALARY_COL = "PersonSalary";
        const string PERSON_COMMISSION_COL = "PersonCommission";
        const string PERSON_EMIRATES_ID_NUMBER_COL = "PersonEmiratesIDNumber";
        const string PERSON_UID_NUMBER_COL = "PersonUIDNumber";
        const string MEMBER_RELATION_COL = "MemberRelation";
        const string MEMBER_RELATION_TO_COL = "MemberRelationTo";
        const string PERSON_PAYER_ID_COL = "PersonPayerID";
        const string CONTRACT_PRODUCT_ORIGIN_COL = "ContractProductOrigin";
        const string CONTRACT_PRODUCT_CODE_COL = "ContractProductCode";
        const string CONTRACT_PRODUCT_ID_COL = "ContractProductID";
        const string CONTRACT_POLICY_ID_COL = "ContractPolicyID";
        const string CONTRACT_TOP_UP_POLICY_COL = "ContractTopUpPolicy";
        const string CONTRACT_ENROLLMENT_DATE_COL = "ContractEnrollmentDate";
        const string CONTRACT_DELETION_DATE_COL = "ContractDeletionDate";
        const string CONTRACT_GROSS_PREMIUM_COL = "ContractGrossPremium";
        const string CONTRACT_ACTUAL_PREMIUM_COL = "ContractActualPremium";
        const string ESTABLISHMENT_ENTITY_TYPE_COL = "EstablishmentEntityType";
        const string ESTABLISHMENT_ENTITY_ID_COL = "EstablishmentEntityID";
        const string ESTABLISHMENT_CONTACT_NUMBER_COL = "EstablishmentContactNumber";
        const string ESTABLISHMENT_EMAIL_COL = "EstablishmentEmail";

        #endregion
    }
}
