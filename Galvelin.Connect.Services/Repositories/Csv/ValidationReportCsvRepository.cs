/*
 * Converts between regulator validation-report CSV files and UploadValidationErrorMessage lists.
 * Internal column keys link the accepted header names in each per-environment mapping to the
 * getters that produce export values. The constructor fixes the environment and picks a single
 * mapping from it. That mapping decides which header names are recognised on import and which are
 * written on export. The environment also decides whether content is unzipped before parsing and
 * zipped after writing.
 */
using GemBox.Spreadsheet;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Common.Templates;
using Galvelin.Connect.Dto;
using Galvelin.Connect.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Galvelin.Connect.Services.Repositories.Csv
{
    /// <summary>
    /// Reads regulator validation reports from CSV into UploadValidationErrorMessage lists and
    /// writes them back as CSV, zipped except in the OBTATIA environment.
    /// </summary>
    public class ValidationReportCsvRepository : IValidationReportCsvRepository
    {

        #region CONSTANTS

        /// <summary>
        /// These keys are internal only. The CSV header text comes from the string arrays in the
        /// mappers, and export cell values come from _getValueForReport.
        /// </summary>
        private const string TRANSACTION = "Transaction";
        private const string TYPE = "Type";
        private const string RULE_ID = "RuleId";
        private const string OBJECT_NAME = "ObjectName";
        private const string FIELD_NAME = "FieldName";
        private const string FIELD_VALUE = "FieldValue";
        private const string REF_OBJECT = "ReferenceObject";
        private const string REF_NAME = "ReferenceName";
        private const string REF_VALUE = "ReferenceValue";
        private const string ADD_REF = "AdditionalReference";
        private const string ERROR_TEXT = "ErrorText";

        /// <summary>
        /// Each key lists the header names accepted on import. On export only the first name of
        /// each array is written, for example "Rule ID" for RuleId.
        /// </summary>
        private readonly IDictionary<string, string[]> FIELD_TYPE_BY_FIELD_VALUE_SHAFAFIYA_MAPPER =
            new Dictionary<string, string[]>
            {
                { TRANSACTION, new[] { "Transaction" } },
                { TYPE, new[] { "Type" } },
                { RULE_ID, new[] { "Rule ID", "RuleId" } },
                { OBJECT_NAME, new[] { "Object", "Object Name" } },
                { FIELD_NAME, new[] { "Field", "HAAD Field" } },
                { FIELD_VALUE, new[] { "Field Value" } },
                { REF_OBJECT, new[] { "Ref. Object", "Reference Object" } },
                { REF_NAME, new[] { "Ref. Field", "Reference Name" } },
                { REF_VALUE, new[] { "Ref. Field Value", "Reference Value" } },
                { ADD_REF, new[] { "Add. Reference", "Additional Reference" } },
                { ERROR_TEXT, new[] { "Error Text" } },
            };

        /// <summary>
        /// The KSA mapping has no reference columns. Imports therefore leave the three reference
        /// properties null, and exports can never include those columns.
        /// </summary>
        private readonly IDictionary<string, string[]> FIELD_TYPE_BY_FIELD_VALUE_KSA_MAPPER =
            new Dictionary<string, string[]>
            {
                { TRANSACTION, new[] { "Transaction" } },
                { TYPE, new[] { "Type" } },
                { RULE_ID, new[] { "Rule ID", "RuleId" } },
                { OBJECT_NAME, new[] { "Object", "Object Name" } },
                { FIELD_NAME, new[] { "Field" } },
                { FIELD_VALUE, new[] { "Field Value" } },
                { ADD_REF, new[] { "Add. Reference", "Additional Reference" } },
                { ERROR_TEXT, new[] { "Error Text" } },
            };

        /// <summary>
        /// The DHPO mapping has neither a rule-id column nor reference columns, so imported
        /// messages get a null ValidationRuleId and exports omit those columns.
        /// </summary>
        private readonly IDictionary<string, string[]> FIELD_TYPE_BY_FIELD_VALUE_DHPO_MAPPER =
            new Dictionary<string, string[]>
            {
                { TRANSACTION, new[] { "Transaction" } },
                { TYPE, new[] { "Type" } },
                { OBJECT_NAME, new[] { "Object", "ObjectName" } },
                { FIELD_NAME, new[] { "Field", "DhpoField" } },
                { FIELD_VALUE, new[] { "Field Value", "FieldValue" } },
                { ADD_REF, new[] { "Add. Reference", "AdditionalReference" } },
                { ERROR_TEXT, new[] { "Error Text", "ErrorText" } },
            };

        /// <summary>
        /// Key order doesn't matter here; column order comes from the chosen mapping. ErrorText and
        /// the two value columns are quoted, with embedded quotes doubled.
        /// </summary>
        private readonly IDictionary<string, Func<UploadValidationErrorMessage, string>> _getValueForReport =
            new Dictionary<string, Func<UploadValidationErrorMessage, string>>()
            {
                { TRANSACTION, err => err.TransactionType },
                { TYPE, err => err.ErrorType },
                { RULE_ID, err => err.ValidationRuleId },
                { OBJECT_NAME, err => err.OwnerObjectName },
                { FIELD_NAME, err => err.OwnerObjectPropertyName },
                { FIELD_VALUE, err => $"\"{err.OwnerObjectPropertyValue?.Replace("\"", "\"\"")}\"" },
                { REF_OBJECT, err => err.ReferenceObjectName },
                { REF_NAME, err => err.ReferenceObjectPropertyName },
                { REF_VALUE, err => $"\"{err.ReferenceObjectPropertyValue?.Replace("\"", "\"\"")}\"" },
                { ADD_REF, err => err.AdditionalReference },
                { ERROR_TEXT, err => $"\"{err.ErrorDescription?.Replace("\"", "\"\"")}\"" }
            };

        #endregion

        #region FIELDS 

        /// <summary>
        /// Assigned once in the constructor through InitializeMapping. Every import lookup and
        /// export column set reads it afterwards.
        /// </summary>
        private IDictionary<string, string[]> _reportMapping;
        private const string DEFAULT_CSV_ENTITY_NAME = "Validation Report";

        private readonly PostOfficeEnvironmentTypeEnum _postOfficeEnvironmentType;

        #endregion

        #region CONSTRUCTOR

        public ValidationReportCsvRepository(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY"); // need for import from CSV and perform manipulations
            _postOfficeEnvironmentType = postOfficeEnvironmentType;

            // Must run after _postOfficeEnvironmentType is assigned, because the mapping choice
            // reads that field.
            InitializeMapping();
        }

        #endregion

        #region IMPORTS 

        /// <summary>
        /// Each worksheet row after the header becomes one message, and every message carries the
        /// same fileName. For each field of each row, the column is found again by trying the
        /// mapping's header names in order.
        /// </summary>
        public IList<UploadValidationErrorMessage> GetErrorMessages(string fileName, byte[] fileContent)
        {
            var errorMessages = new List<UploadValidationErrorMessage>();

            // Outside OBTATIA the input is expected to be a zip and is unpacked first; OBTATIA content is
            // read as plain CSV.
            if (!PostOfficeEnvironment.IsObtatiaEnvironment(_postOfficeEnvironmentType))
            {
                fileContent = ZipArchivingManager.UnzipContent(fileContent);
            }

            using (var stream = new MemoryStream(fileContent))
            {
                var csvLoadOptions = LoadOptions.CsvDefault;
                csvLoadOptions.ParseNumbers = false; // They have to be imported as strings

                // Only the first worksheet is read.
                var worksheet = ExcelFile.Load(stream, csvLoadOptions).Worksheets[0];
                // Row 0 is treated as the header, which is why the loop below starts at row 1.
                var excelColumnMap = new WorksheetColumnMap(worksheet, 0);

                #region Get mappings

                for (int i = 1; i < worksheet.Rows.Count; i++)
                {
                    string transactionType = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, TRANSACTION);
                    string errorType = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, TYPE);
                    string validationRuleId = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, RULE_ID);
                    string ownerObjectName = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, OBJECT_NAME);
                    string ownerObjectPropertyName = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, FIELD_NAME);
                    string ownerObjectPropertyValue = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, FIELD_VALUE);
                    string referenceObjectName = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, REF_OBJECT);
                    string referenceObjectPropertyName = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, REF_NAME);
                    string referenceObjectPropertyValue = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, REF_VALUE);
                    string additionalReference = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, ADD_REF);
                    string errorDescription = GetColumnValueByType(worksheet.Rows[i], excelColumnMap, ERROR_TEXT);

                    // Only the error text gets a placeholder; every other field missing from the
                    // file, or blank in the cell, stays null.
                    if (string.IsNullOrWhiteSpace(errorDescription))
                    {
                        errorDescription = "N/A";
                    }

                    errorMessages.Add(new UploadValidationErrorMessage
                    {
                        ValidationRuleId = validationRuleId,
                        ErrorType = errorType,
                        OwnerObjectName = ownerObjectName,
                        OwnerObjectPropertyName = ownerObjectPropertyName,
                        OwnerObjectPropertyValue = ownerObjectPropertyValue,
                        ReferenceObjectName = referenceObjectName,
                        ReferenceObjectPropertyName = referenceObjectPropertyName,
                        ReferenceObjectPropertyValue = referenceObjectPropertyValue,
                        ErrorDescription = errorDescription,
                        AdditionalReference = additionalReference,
                        TransactionType = transactionType,
                        FileName = fileName
                    });
                }

                #endregion
            }

            return errorMessages;
        }

        #endregion

        #region EXPORTS

        /// <summary>
        /// Throws ArgumentException for a null or empty list. Returns null when no message has type
        /// ERROR or WARNING, compared after upper-casing and trimming. For example, a list in which
        /// every type is "Info" or null yields null.
        /// </summary>
        public byte[] GetValidationReportAsCsv(
            IList<UploadValidationErrorMessage> validationMessages, string entityNameInZipArchive = null)
        {
            if (validationMessages.IsNullOrEmpty())
            {
                throw new ArgumentException("validationMessages");
            }

            // The nested check means "no ERROR and no WARNING". A single " warning " anywhere in
            // the list is enough to continue.
            if (validationMessages.All(x => x.ErrorType?.ToUpper().Trim() != "ERROR"))
            {
                if (validationMessages.All(x => x.ErrorType?.ToUpper().Trim() != "WARNING"))
                {
                    return null;
                }
            }

            #region Generate Csv files header

            // The same restricted mapping drives both the header and the rows, so the header names
            // and the cell values stay aligned.
            var restrictedColumnsMapping = GetRestrictedColumnsMapping(validationMessages);

            var csvHeader = GenerateCsvHeader(restrictedColumnsMapping);
            var csvData = GenerateCsvData(validationMessages, restrictedColumnsMapping);

            StringBuilder sbFileData = new StringBuilder();

            sbFileData.AppendLine(csvHeader);
            sbFileData.AppendLine(csvData);

            // UTF-8 encoding through GetBytes adds no byte-order mark.
            var fileContentToExport = Encoding.UTF8.GetBytes(sbFileData.ToString());

            // Mirrors the import: zipped for every environment except OBTATIA.
            if (!PostOfficeEnvironment.IsObtatiaEnvironment(_postOfficeEnvironmentType))
            {
                // A blank name falls back to "Validation Report".
                if (string.IsNullOrWhiteSpace(entityNameInZipArchive))
                {
                    entityNameInZipArchive = DEFAULT_CSV_ENTITY_NAME;
                }

                // Any extension given by the caller is stripped before GetCsvFileName builds the
                // entry name, so "errors.txt" is passed on as "errors".
                entityNameInZipArchive = FileExtension.GetCsvFileName(Path.GetFileNameWithoutExtension(entityNameInZipArchive));
                fileContentToExport = ZipArchivingManager.ZipContent(fileContentToExport, entityNameInZipArchive);
            }

            return fileContentToExport;

            #endregion
        }

        #endregion

        #region MAPPING INITIALIZATION METHODS

        private void InitializeMapping()
        {
            // KSA is checked before OBTATIA; anything neither KSA nor OBTATIA gets the Shafafiya mapping.
            _reportMapping = PostOfficeEnvironment.IsKsaEnvironment(_postOfficeEnvironmentType)
                ? FIELD_TYPE_BY_FIELD_VALUE_KSA_MAPPER
                : (PostOfficeEnvironment.IsObtatiaEnvironment(_postOfficeEnvironmentType)
                    ? FIELD_TYPE_BY_FIELD_VALUE_DHPO_MAPPER
                    : FIELD_TYPE_BY_FIELD_VALUE_SHAFAFIYA_MAPPER);
        }

        /// <summary>
        /// When no message has any reference field, the three reference columns are dropped and
        /// AdditionalReference is kept. Otherwise AdditionalReference is dropped and the reference
        /// columns are kept, so the two never appear together.
        /// </summary>
        private IDictionary<string, string[]> GetRestrictedColumnsMapping(IList<UploadValidationErrorMessage> validationMessages)
        {
            if (!validationMessages.Any(x => 
                    !x.ReferenceObjectName.IsNullOrEmpty() ||
                    !x.ReferenceObjectPropertyName.IsNullOrEmpty() ||
                    !x.ReferenceObjectPropertyValue.IsNullOrEmpty()))
            {
                return _reportMapping
                    .Where(x => x.Key != REF_NAME && x.Key != REF_VALUE && x.Key != REF_OBJECT)
                    .ToDictionary(x => x.Key, x => x.Value);
            }

            return _reportMapping
                .Where(x => x.Key != ADD_REF)
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Header names are written unquoted, taking the first alias of each key. With the DHPO
        /// mapping this gives "Object" and "Field".
        /// </summary>
        private string GenerateCsvHeader(IDictionary<string, string[]> columnsMapping)
        {
            if (columnsMapping.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var elements = new List<string>();

            foreach (var key in columnsMapping.Keys)
            {
                elements.Add(columnsMapping[key][0]);
            }

            return string.Join(",", elements);
        }

        /// <summary>
        /// Both the header and these rows walk the same dictionary's keys, so each cell lines up
        /// with its header. A key without a getter produces an empty cell.
        /// </summary>
        private string GenerateCsvData(
            IList<UploadValidationErrorMessage> validationMessages, IDictionary<string, string[]> columnsMapping)
        {
            Func<UploadValidationErrorMessage, string> getCsvCellData = err =>
            {
                var values = new List<string>();

                foreach (var key in columnsMapping.Keys)
                {
                    // Only FieldValue, ReferenceValue and ErrorText are quoted by their getters.
                    // Other values are written as they are, even if they contain commas.
                    values.Add(_getValueForReport.ContainsKey(key) ? _getValueForReport[key].Invoke(err) : string.Empty);
                }

                return string.Join(",", values);
            };

            var sb = new StringBuilder();

            foreach (var row in validationMessages)
            {
                sb.AppendLine(getCsvCellData(row));
            }

            return sb.ToString();
        }

        #endregion

        #region GET COLUMN VALUE HELPERS

        /// <summary>
        /// The first alias found in the sheet's header wins. The result is null when the key is not
        /// in the current mapping, for example RuleId under DHPO, or when none of its aliases
        /// exists.
        /// </summary>
        private int? GetExcelColumnIndex(WorksheetColumnMap columnMap, string type)
        {
            var columnName =
                GetColumnNameFromReportMapping(type)?.FirstOrDefault(c => columnMap.ColumnExists(c));

            return columnName == null
                ? (int?)null
                : columnMap.GetColumnIndex(columnName, 1);
        }

        private string[] GetColumnNameFromReportMapping(string type)
        {
            return _reportMapping.ContainsKey(type)
                ? _reportMapping[type]
                : null;
        }

        /// <summary>
        /// Returns null when the column is absent or the cell is empty; any other cell value is
        /// converted to an invariant-culture string and trimmed.
        /// </summary>
        private string GetColumnValueByType(ExcelRow row, WorksheetColumnMap excelColumnMap, string type)
        {
            var excelColumnIndex = GetExcelColumnIndex(excelColumnMap, type);

            if (!excelColumnIndex.HasValue)
            {
                return null;
            }

            var cellValue = row.Cells[excelColumnIndex.Value].Value;

            return cellValue == null ? null : cellValue.ToInvariantString().Trim();
        }

        #endregion 
    }
}
