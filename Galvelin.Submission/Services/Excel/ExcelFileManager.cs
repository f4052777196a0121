/*
 * Loads a GemBox spreadsheet from an .xls or .xlsx path, or takes one already loaded, and wraps it
 * in an ExcelFileInfo whose worksheet and column name lists drive every later lookup. A template
 * pattern is checked against that structure. File worksheets and columns are renamed to the
 * template's optimized names, missing mandatory items and mismatched repeated (indexed) columns go
 * to an error repository, and the pattern is kept only when no errors remain. Cell getters then
 * turn a column's optimized name plus an index into a cell and return its text together with a
 * typed value. LoadExcelFile or InitializeFromFile must run first, and lookups that omit a pattern
 * depend on Pattern having been set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;

using GemBox.Spreadsheet;

using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;

using Galvelin.Common.Primitives;
using Galvelin.Connect.Services;
using System.IO;


namespace Galvelin.Submission.Services.Excel
{
    /// <summary>
    /// Excel File Manager
    /// </summary> 
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ExcelFileManager : IExcelFileManager
    {
        /// <summary>
        /// Compared against an extension that LoadFile has already lower-cased, so these must stay
        /// lower case.
        /// </summary>
        private const string XlsExtension = ".xls";
        private const string XlsxExtension = ".xlsx";

        /// <summary>
        /// Gets the Excel file info
        /// </summary>
        private IExcelFileInfo _excelFileInfo;

        /// <summary>
        /// Gets the Excel file
        /// </summary>
        public ExcelFile File { get; private set; }

        /// <summary>
        /// Gets the Excel file template
        /// </summary>
        public IExcelFileInfo Pattern { get; private set; }

        /// <summary>
        /// Initialize this <see cref="ExcelFileManager"/> class
        /// </summary>
        public ExcelFileManager()
        {
            // The GemBox license has to be set before any workbook is loaded, so it is done once
            // per instance, ahead of LoadFile and InitializeFromFile.
            SpreadsheetInfo.SetLicense(GlobalResources.SpreadsheetLicense);
        }

        /// <summary>
        /// Load Excel file
        /// </summary>
        /// <param name="filePath">Full path of Excel file</param>
        public void LoadExcelFile(string filePath)
        {
            // This path leaves Pattern unset; it stays null until VerificationFile succeeds, so
            // GetExcelWorksheetInfo without an explicit pattern fails until then.
            File = LoadFile(filePath);
            // Every lookup in this class goes through this structure, and the verification methods
            // rename its worksheet and column entries in place.
            _excelFileInfo = new ExcelFileInfo(File);
        }

        /// <summary>
        /// Initialize this <see cref="ExcelFileManager"/> class
        /// </summary>
        /// <param name="file">Excel file</param>
        /// <param name="pattern">Excel file template</param>
        public void InitializeFromFile(ExcelFile file, IExcelFileInfo pattern)
        {
            File = file;
            _excelFileInfo = new ExcelFileInfo(File);
            Pattern = pattern;

            // The errors collected here go to a throwaway repository and are not reported. The
            // lasting effect is that IsIndexed flags are copied onto the file's columns, which
            // GetColumnIndex needs to pick among repeated columns.
            VerificationOfColumnIndexes(Pattern, new VerificationErrorsRepository());
        }

        /// <summary>
        /// Get pattern (submission type) for PreVerification
        /// </summary>
        /// <param name="filePattens">Template of file structure</param>
        /// <param name="appSettings">Application Settings</param> 
        /// <param name="licenseService">License Service</param>
        /// <returns>File Pattern</returns>
        public BaseFilePattern GetPreVerificationFilePattern(IFilePattens filePattens, IAppSettings appSettings, ILicenseService licenseService)
        {
            // The KSA build always uses the KsaEs pattern and never inspects the file.
            if (appSettings.IsKsaVersion) return filePattens.KsaEs;

            // Patterns are tried in the order this call returns them, so when a file fits several,
            // the earliest one wins.
            var preVerificationPatterns = filePattens.GetPreVerificationPatterns(appSettings, licenseService);

            foreach (var pattern in preVerificationPatterns)
            {
                foreach (var worksheetPattern in pattern.Worksheets)
                {
                    foreach (var worksheet in _excelFileInfo.FilePattern.Worksheets)
                    {
                        foreach (var column in worksheetPattern.Columns)
                        {
                            // A pattern is chosen as soon as any one of its pre-verification
                            // columns appears in any worksheet of the loaded file. The match is an
                            // exact comparison of optimized names, not the alternative-name
                            // matching that PatternMatching does.
                            if (column.IsPreVerification && CheckColumnPresent(worksheet, column.OptimizedName))
                            {
                                return pattern;
                            }
                        }
                    }
                }
            }

            // When nothing matches, callers get a pattern with no organization or transaction type
            // rather than null.
            return new BaseFilePattern
            {
                PostOfficeType = OrganizationType.None,
                TransactionType = SubTransactionTypeEnum.None
            };
        }

        /// <summary>
        /// Full File Verification
        /// </summary>
        /// <param name="pattern">Specific Pattern</param>
        /// <param name="errors">Verification Error Collection</param>
        public void VerificationFile(IExcelFileInfo pattern, IVerificationErrorsRepository errors)
        {
            // Errors from an earlier run are dropped first, so the count checked afterwards
            // reflects only this pattern.
            errors.Errors.Clear();
            // The structure check must come first because its PatternMatching calls rename file
            // worksheets and columns to the pattern's names. The index check below looks items up
            // by those names.
            VerificationOfTheFileStructure(pattern, errors);
            VerificationOfColumnIndexes(pattern, errors);
            // Pattern is replaced only on a clean pass, so a failed verification leaves any
            // previously accepted pattern in place.
            if (errors.Errors.Count == 0)
            {
                Pattern = pattern;
            }
        }

        /// <summary>
        /// Check the presence of worksheet
        /// </summary>
        /// <param name="name">Worksheet name</param>
        /// <returns>Return 'true' if worksheet was found with specified name</returns>
        /// <exception cref="SubmissionException">Worksheet name is 'null' or empty</exception>
        public bool CheckWorksheetPresent(string name)
        {
            // Null and empty names are rejected with an exception instead of returning false.
            if (name.IsNullOrEmpty())
            {
                throw new SubmissionException(ErrorResources.ArgumentNull);
            }

            return _excelFileInfo.CheckWorksheetName(name);
        }

        /// <summary>
        /// Get the WorksheetInfo
        /// </summary>
        /// <param name="name">Worksheet name</param>
        /// <param name="pattern">Pattern</param>
        /// <returns>Excel worksheet info</returns>
        public WorksheetInfo GetExcelWorksheetInfo(string name, IExcelFileInfo pattern = null)
        {
            if (name.IsNullOrEmpty())
            {
                throw new SubmissionException(ErrorResources.ArgumentNull);
            }

            try
            {
                // An explicit pattern takes priority over the stored Pattern. If neither is
                // available, the resulting exception is caught below and rethrown with the
                // worksheet name.
                string optimizedName = pattern != null ? pattern.GetWorksheetOptimizedName(name) : Pattern.GetWorksheetOptimizedName(name);
                // First throws when no file worksheet matches, so a missing worksheet also ends up
                // as a SubmissionException rather than a null result.
                return _excelFileInfo.FilePattern.Worksheets.First(x => x.CheckName(optimizedName));
            }
            catch (Exception ex)
            {
                throw new SubmissionException(string.Format(ExcelFileInfoErrorMessageResources.GetExcelWorksheetInfoError, name), ex);
            }
        }

        /// <summary>
        /// Get value of the 'int' type cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet Info</param>
        /// <param name="row">Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="index">Index</param>
        /// <returns>Value of the 'int' type cell with source</returns>
        public Sourceable<string, int?> GetIntCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0)
        {
            // An absent column is not an error here. It yields a pair with both source and value
            // null, the same as the unmatched fall-through at the end.
            var columnOptimizedName = columnName.ToOptimizedName();
            if (!CheckColumnPresent(worksheetInfo, columnOptimizedName))
            {
                return new Sourceable<string, int?>(null, (int?)null);
            }

            ExcelCell cell = GetCell(worksheetInfo, row, columnOptimizedName, index);

            // The text form of the cell is always kept as the source, but only integer cells and
            // strings that parse as int get a value. A double cell holding 5 or 5.5 returns its
            // text with a null value.
            switch (cell.ValueType)
            {
                case CellValueType.Int:
                    return new Sourceable<string, int?>(cell.IntValue.ToString(), cell.IntValue);
                case CellValueType.Double:
                    return new Sourceable<string, int?>(cell.DoubleValue.ToString(CultureInfo.CurrentCulture), (int?)null);
                case CellValueType.DateTime:
                    return new Sourceable<string, int?>(cell.DateTimeValue.ToString(CultureInfo.CurrentCulture), (int?)null);
                case CellValueType.String:
                    string stringSource = cell.StringValue.Clear();
                    // int.TryParse uses the current culture, so a string such as "1,000" may parse
                    // or not depending on the thread's culture.
                    if (!stringSource.IsNullOrEmpty() && int.TryParse(stringSource.ToString(CultureInfo.CurrentCulture), out int intValue))
                    {
                        return new Sourceable<string, int?>(stringSource, intValue);
                    }
                    return new Sourceable<string, int?>(stringSource, (int?)null);
                case CellValueType.Bool:
                    return new Sourceable<string, int?>(cell.BoolValue.ToString(), (int?)null);
                case CellValueType.Error:
                    return new Sourceable<string, int?>(cell.Value.ToString(), (int?)null);
            }

            return new Sourceable<string, int?>(null, (int?)null);
        }

        /// <summary>
        /// Get value of the 'decimal' type cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet Info</param>
        /// <param name="row">Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="index">Index</param>
        /// <returns>Value of the 'decimal' type cell with source</returns>
        public Sourceable<string, decimal?> GetDecimalCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0)
        {
            // Values are first rounded to 4 places and then to 2, away from zero. 1.23456 becomes
            // 1.2346 and then 1.23, and 1.00499 becomes 1.0050 and then 1.01.
            var result = GetDecimalCell4(worksheetInfo, row, columnName, index);

            // A null value passes through unchanged with its source, so missing columns and
            // non-numeric cells keep their original text.
            if (result.Value == null)
            {
                return result;
            }

            var value = Math.Round(result.Value.Value, 2, MidpointRounding.AwayFromZero);
            return new Sourceable<string, decimal?>(result.Source, value);
        }

        /// <summary>
        /// Get value of the 'decimal' type cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet Info</param>
        /// <param name="row">Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="index">Index</param>
        /// <returns>Value of the 'decimal' type cell with source</returns>
        public Sourceable<string, decimal?> GetDecimalCell4(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0)
        {
            var columnOptimizedName = columnName.ToOptimizedName();
            if (!CheckColumnPresent(worksheetInfo, columnOptimizedName))
            {
                return new Sourceable<string, decimal?>(null, (decimal?)null);
            }

            ExcelCell cell = GetCell(worksheetInfo, row, columnOptimizedName, index);
            switch (cell.ValueType)
            {
                case CellValueType.Int:
                    var intSource = cell.IntValue.ToString();
                    // Integers have no fractional digits, so the rounding leaves them unchanged;
                    // 42 becomes 42m.
                    var intValue = (decimal)Math.Round((double)cell.IntValue, 4, MidpointRounding.AwayFromZero);
                    return new Sourceable<string, decimal?>(intSource, intValue);
                case CellValueType.Double:
                    var doubleSource = cell.DoubleValue.ToString(CultureInfo.CurrentCulture);
                    // The double is rounded while still a double and then cast. 3.14159 gives
                    // 3.1416m.
                    var doubleValue = (decimal)Math.Round(cell.DoubleValue, 4, MidpointRounding.AwayFromZero);
                    return new Sourceable<string, decimal?>(doubleSource, doubleValue);
                case CellValueType.DateTime:
                    var dateSource = cell.DateTimeValue.ToString(CultureInfo.CurrentCulture);
                    return new Sourceable<string, decimal?>(dateSource, (decimal?)null);
                case CellValueType.String:
                    string stringSource = cell.StringValue.Clear();
                    // Parsing uses the current culture's decimal separator, so "1.5" and "1,5" are
                    // read differently depending on the culture.
                    if (!stringSource.IsNullOrEmpty() && decimal.TryParse(stringSource?.ToString(CultureInfo.CurrentCulture), out decimal decimalValue))
                    {
                        // String input gets the same 4-place rounding as numeric cells, so
                        // "2.71828" and a double 2.71828 both give 2.7183.
                        var value = Math.Round(decimalValue, 4, MidpointRounding.AwayFromZero);
                        return new Sourceable<string, decimal?>(stringSource, value);
                    }
                    return new Sourceable<string, decimal?>(stringSource, (decimal?)null);
                case CellValueType.Bool:
                    return new Sourceable<string, decimal?>(cell.BoolValue.ToString(), (decimal?)null);
                case CellValueType.Error:
                    return new Sourceable<string, decimal?>(cell.Value.ToString(), (decimal?)null);
            }

            return new Sourceable<string, decimal?>(null, (decimal?)null);
        }

        /// <summary>
        /// Get value of the 'string' type cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet Info</param>
        /// <param name="row">Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="index">Index</param>
        /// <returns>Value of the 'string' type cell with source</returns>
        public Sourceable<string, string> GetStringCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0)
        {
            var columnOptimizedName = columnName.ToOptimizedName();
            if (!CheckColumnPresent(worksheetInfo, columnOptimizedName))
            {
                return new Sourceable<string, string>(null, (string)null);
            }

            ExcelCell cell = GetCell(worksheetInfo, row, columnOptimizedName, index);

            // Every known cell type becomes text, and the source and the value are the same
            // string.
            switch (cell.ValueType)
            {
                case CellValueType.Int:
                    string intValue = cell.IntValue.ToString();
                    return new Sourceable<string, string>(intValue, intValue);
                case CellValueType.Double:
                    string doubleValue = cell.DoubleValue.ToString(CultureInfo.CurrentCulture);
                    return new Sourceable<string, string>(doubleValue, doubleValue);
                case CellValueType.DateTime:
                    string dateValue = cell.DateTimeValue.ToString(CultureInfo.CurrentCulture);
                    return new Sourceable<string, string>(dateValue, dateValue);
                case CellValueType.String:
                    // The same cleaned string is returned as both source and value.
                    string stringValue = cell.StringValue.Clear();
                    return new Sourceable<string, string>(stringValue, stringValue);
                case CellValueType.Bool:
                    string boolValue = cell.BoolValue.ToString();
                    return new Sourceable<string, string>(boolValue, boolValue);
                case CellValueType.Error:
                    string formulaValue = cell.Value.ToString();
                    return new Sourceable<string, string>(formulaValue, formulaValue);
            }

            return new Sourceable<string, string>(null, (string)null);
        }

        /// <summary>
        /// Get value of the 'date' type cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet Info</param>
        /// <param name="row">Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="verificationErrors">The verification errors</param>
        /// <param name="index">Index</param>
        /// <returns>Value of the 'date' type cell with source</returns>
        public Sourceable<string, DateTime?> GetDateTimeCell(WorksheetInfo worksheetInfo, int row, string columnName, IVerificationErrorsRepository verificationErrors, int index = 0)
        {
            var columnOptimizedName = columnName.ToOptimizedName();
            if (!CheckColumnPresent(worksheetInfo, columnOptimizedName))
            {
                return new Sourceable<string, DateTime?>(null, (DateTime?)null);
            }

            ExcelCell cell = GetCell(worksheetInfo, row, columnOptimizedName, index);

            switch (cell.ValueType)
            {
                case CellValueType.Int:
                    // Numeric cells are read as Excel serial date numbers and converted through
                    // GemBox. The source is that converted date written as text, not the original
                    // number.
                    DateTime? intSource = ExcelCell.ConvertExcelNumberToDateTime(cell.DoubleValue, false);
                    return new Sourceable<string, DateTime?>(intSource.ToString(), intSource);
                case CellValueType.Double:
                    DateTime? doubleSource = ExcelCell.ConvertExcelNumberToDateTime(cell.DoubleValue, false);
                    return new Sourceable<string, DateTime?>(doubleSource.ToString(), doubleSource);
                case CellValueType.DateTime:
                    DateTime? dateSource = cell.DateTimeValue;
                    return new Sourceable<string, DateTime?>(dateSource.ToString(), dateSource);
                case CellValueType.String:
                    // Text is cleaned and then parsed by DateTimeHelper, while the source keeps
                    // the raw, uncleaned StringValue, unlike the other getters.
                    DateTime? stringValue = DateTimeHelper.Parse(cell.StringValue.Clear());
                    return new Sourceable<string, DateTime?>(cell.StringValue, stringValue);
                case CellValueType.Bool:
                    // Booleans and error cells never produce a date; their text is returned as the
                    // source.
                    return new Sourceable<string, DateTime?>(cell.BoolValue.ToString(), (DateTime?)null);
                case CellValueType.Error:
                    return new Sourceable<string, DateTime?>(cell.Value.ToString(), (DateTime?)null);
            }

            return new Sourceable<string, DateTime?>(null, (DateTime?)null);
        }

        /// <summary>
        /// Get Indexed Column List
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="name">Name</param>
        /// <returns>Indexed Column List</returns>
        public List<ColumnInfo> GetIndexedColumns(WorksheetInfo worksheet, string name)
        {
            // Matches only columns whose optimized name equals the given name's optimized form, so
            // every repeat of an indexed column is returned.
            return worksheet.Columns.Where(x => x.OptimizedName == name.ToOptimizedName()).ToList();
        }

        /// <summary>
        /// Get Custom Column List
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="name">Name</param>
        /// <returns>Custom Column List</returns>
        public List<ColumnInfo> GetCustomColumns(WorksheetInfo worksheet, string name)
        {
            // Matching is a substring test on the trimmed, upper-cased name, not on its optimized
            // form. "amt" finds every column whose optimized name contains "AMT".
            return worksheet.Columns.Where(x => x.OptimizedName.Contains(name.Trim().ToUpper())).ToList();
        }

        /// <summary>
        /// Gets the excel cell
        /// </summary>
        /// <param name="worksheetInfo">Worksheet information</param>
        /// <param name="row">Row in worksheet</param>
        /// <param name="columnOptimizedName">Optimized column name in worksheet</param>
        /// <param name="index">Column index for indexed columns</param>
        /// <param name="isOptimizedName">Is it optimized column name</param>
        /// <returns>Excel cell</returns>
        /// <exception cref="SubmissionException">Excel cell get error</exception>
        public ExcelCell GetCell(WorksheetInfo worksheetInfo, int row, string columnOptimizedName, int index = 0, bool isOptimizedName = true)
        {
            try
            {
                // Callers that pass a raw header name set isOptimizedName to false so it is
                // converted before lookup.
                if (!isOptimizedName)
                {
                    columnOptimizedName = columnOptimizedName.ToOptimizedName();
                }
                // Row and column are zero-based positions in the GemBox worksheet.
                return worksheetInfo.ExcelWorksheet.Rows[row].Cells[GetColumnIndex(worksheetInfo, columnOptimizedName, index)];
            }
            catch (Exception ex)
            {
                // Every failure is wrapped with worksheet, column, index and row, including an
                // out-of-range row and the SubmissionException raised by GetColumnIndex, which
                // becomes the inner exception.
                throw new SubmissionException(
                    string.Format(ExcelFileInfoErrorMessageResources.GetCellError, worksheetInfo.Name, columnOptimizedName, index, row),
                    ex);
            }
        }

        private void VerificationOfTheFileStructure(IExcelFileInfo pattern, IVerificationErrorsRepository errors)
        {
            foreach (WorksheetInfo worksheetPattern in pattern.FilePattern.Worksheets)
            {
                // The file's worksheets are renamed to this pattern worksheet's name before the
                // lookup below, so a sheet found only under an alternative name is then found.
                PatternMatching(_excelFileInfo.FilePattern.Worksheets, worksheetPattern);

                var worksheet = FindNameInfo(_excelFileInfo.FilePattern.Worksheets, worksheetPattern) as WorksheetInfo;

                if (worksheet == null)
                {
                    // An optional worksheet that is absent is skipped, and so are its columns,
                    // without any error.
                    if (worksheetPattern.IsMandatory)
                    {
                        errors.AddWorksheet(worksheetPattern.OriginalName);
                    }
                    continue;
                }

                foreach (ColumnInfo columnPattern in worksheetPattern.Columns)
                {
                    // Column renaming has to come before FindNameInfo for the same reason as the
                    // worksheets: alternative headers become findable under the pattern's name.
                    PatternMatching(worksheet.Columns, columnPattern);

                    if (FindNameInfo(worksheet.Columns, columnPattern) == null && columnPattern.IsMandatory)
                    {
                        // The error names the worksheet by its name in the file, but the column by
                        // the pattern's display name.
                        errors.AddColumn(worksheet.OriginalName, columnPattern.Name);
                    }
                }
            }
        }

        private void VerificationOfColumnIndexes(IExcelFileInfo pattern, IVerificationErrorsRepository errors)
        {
            foreach (WorksheetInfo worksheetPattern in pattern.FilePattern.Worksheets)
            {
                // The first pass copies each template column's IsIndexed flag onto the same-named
                // column in the file, which GetColumnIndex relies on to tell repeated columns
                // apart.
                var worksheet = FindNameInfo(_excelFileInfo.FilePattern.Worksheets, worksheetPattern.OptimizedName) as WorksheetInfo;

                if (worksheet != null)
                {
                    foreach (ColumnInfo exceptedColumn in worksheet.Columns)
                    {
                        var column = FindNameInfo(worksheetPattern.Columns, exceptedColumn.OptimizedName) as ColumnInfo;
                        if (column != null)
                        {
                            exceptedColumn.IsIndexed = column.IsIndexed;
                        }
                    }
                }
            }

            foreach (WorksheetInfo worksheetPattern in pattern.FilePattern.Worksheets)
            {
                // The second pass only looks at worksheets whose template declares at least one
                // indexed column.
                List<string> names = worksheetPattern.Columns.Where(column => column.IsIndexed).Select(column => column.Name).ToList();

                if (names.Count == 0)
                {
                    continue;
                }

                var worksheet = FindNameInfo(_excelFileInfo.FilePattern.Worksheets, worksheetPattern.OptimizedName) as WorksheetInfo;

                if (worksheet == null)
                {
                    continue;
                }

                var dictionary = new Dictionary<string, List<int>>();
                foreach (string name in names)
                {
                    // For each indexed name, the Index values of all its same-named file columns
                    // are collected. Names with no columns in the file are left out, so they are
                    // not checked.
                    var indexes = worksheet.Columns.Where(column => column.OptimizedName == name.ToOptimizedName()).Select(column => column.Index).ToList();
                    if (indexes.Count > 0)
                    {
                        dictionary.Add(name, indexes);
                    }
                }

                if (dictionary.Count == 0)
                {
                    continue;
                }

                // Every indexed name must repeat the same number of times. If A appears 3 times
                // and B twice, maxCount is 3 and B is reported with count 2.
                int maxCount = dictionary.Max(x => x.Value.Count);
                if (dictionary.Any(infoItem => infoItem.Value.Count != maxCount))
                {
                    foreach (KeyValuePair<string, List<int>> info in dictionary)
                    {
                        if (info.Value.Count != maxCount)
                        {
                            errors.AddIndexedColumnCount(worksheet.OriginalName, info.Key, info.Value.Count);
                        }
                    }
                    // After count errors are reported the method returns, so worksheets after this
                    // one get neither the count check nor the pairing check.
                    return;
                }

                // The first entry's Index values serve as the reference set. If A has {1,2} and B
                // has {1,3}, index 3 of B is reported as unpaired.
                var dictionaryInfo = dictionary.First();
                foreach (KeyValuePair<string, List<int>> info in dictionary)
                {
                    foreach (int index in info.Value)
                    {
                        if (dictionaryInfo.Value.All(x => x != index))
                        {
                            errors.AddIndexedColumnKeyPair(worksheet.OriginalName, info.Key, index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load Excel file
        /// </summary>
        /// <param name="fileName">Full path of Excel file</param>
        /// <returns>Excel file</returns>
        private static ExcelFile LoadFile(string fileName)
        {
            try
            {
                // The extension is lower-cased so ".XLSX" loads too. A path with no extension, or
                // a null path, ends up in the default branch.
                var extension = Path.GetExtension(fileName)?.ToLower();

                switch (extension)
                {
                    case XlsExtension:
                        return ExcelFile.Load(fileName, LoadOptions.XlsDefault);
                    case XlsxExtension:
                            return ExcelFile.Load(fileName, LoadOptions.XlsxDefault);
                    default:
                        // This is thrown inside the try, so an unsupported extension reaches
                        // callers with the same corrupted-data message as a failed load.
                        throw new ArgumentOutOfRangeException(nameof(extension), extension, null);
                        
                }
            }
            catch (Exception ex)
            {
                throw new SubmissionException("Your Excel file contains corrupted data and cannot be processed.", ex);
            }
        }

        /// <summary>
        /// Finds the first item that matches the optimized name
        /// </summary>
        /// <param name="items">Items in file</param>
        /// <param name="optimizedName">Optimized Name of worksheet</param>
        /// <returns>Match Found</returns>
        private static NameInfo FindNameInfo(IEnumerable<NameInfo> items, string optimizedName)
        {
            // Only the first match is returned, so if several items share the name, the later ones
            // are ignored.
            return items.FirstOrDefault(x => x.CheckName(optimizedName));
        }

        /// <summary>
        /// This method will rename the file contents using pattern info with better match based on alternative names
        /// </summary>
        /// <param name="items">Items in file</param>
        /// <param name="patternItem">Pattern Item</param>
        private static void PatternMatching(IEnumerable<NameInfo> items, NameInfo patternItem)
        {
            // An empty or null list leaves nothing to rename.
            if (items.IsNullOrEmpty())
            {
                return;
            }

            // A direct name match wins: every matching item gets the pattern's optimized name, and
            // alternative names are then not tried.
            var bindData = items.Where(x => x.CheckName(patternItem.OptimizedName)).ToList();
            if (bindData.Count > 0)
            {
                foreach (NameInfo info in bindData)
                {
                    info.OptimizedName = patternItem.OptimizedName;
                }
                return;
            }

            if (patternItem.AlternativeNames == null)
            {
                return;
            }

            // Each alternative name is tried in turn without stopping at the first hit, so items
            // matching different alternatives are all renamed to the same pattern name.
            foreach (string optimizedAlternativeName in patternItem.OptimizedAlternativeNames)
            {
                bindData = items.Where(x => x.CheckName(optimizedAlternativeName)).ToList();
                if (bindData.Count > 0)
                {
                    foreach (NameInfo info in bindData)
                    {
                        // Renaming changes the shared NameInfo objects held by the loaded file's
                        // info, so later lookups by the pattern's name find them.
                        info.OptimizedName = patternItem.OptimizedName;
                    }
                }
            }
        }

        private static NameInfo FindNameInfo(IEnumerable<NameInfo> items, NameInfo patternItem)
        {
            if (items == null)
            {
                return null;
            }

            // Same lookup as the string overload, but it uses the pattern item's optimized name
            // and tolerates a null list.
            NameInfo item = items.FirstOrDefault(x => x.CheckName(patternItem.OptimizedName));
            if (item != null)
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// Check the presence of column by optimized column name in worksheet
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="columnOptimizedName">Optimized column name</param>
        /// <returns>Return 'true' if the column is in the worksheet</returns>
        public static bool CheckColumnPresent(WorksheetInfo worksheet, string columnOptimizedName)
        {
            // This is an exact comparison of optimized names; CheckName is not used here, unlike
            // the other lookups.
            return worksheet.Columns.Any(x => x.OptimizedName == columnOptimizedName);
        }

        /// <summary>
        /// Gets the column index
        /// </summary>
        /// <param name="worksheetInfo">WorksheetInfo</param>
        /// <param name="optimizedName">The optimized name</param>
        /// <param name="index">The index</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="SubmissionException">Column was not found in the worksheet</exception>
        private static int GetColumnIndex(WorksheetInfo worksheetInfo, string optimizedName, int index = 0)
        {
            // The position in Columns is used directly as the worksheet cell index by GetCell, so
            // this list's order must follow the sheet's column order.
            for (int i = 0; i < worksheetInfo.Columns.Count; i++)
            {
                var column = worksheetInfo.Columns[i];
                if (column.CheckName(optimizedName))
                {
                    // A column that is not indexed matches on name alone and ignores index. For an
                    // indexed one, Index must also equal the request. With [ID, AMT(0), AMT(1)],
                    // asking for AMT index 1 returns 2.
                    if (!column.IsIndexed)
                    {
                        return i;
                    }
                    if (column.Index == index)
                    {
                        return i;
                    }
                }
            }
            // Reached when no column matches the name, or when an indexed column has no entry with
            // the requested index.
            throw new SubmissionException(string.Format(ExcelFileInfoErrorMessageResources.GetColumnIndexError, optimizedName, index, worksheetInfo.Name));
        }
    }
}
