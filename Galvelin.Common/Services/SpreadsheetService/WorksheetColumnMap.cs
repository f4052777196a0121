/*
 * Maps the column titles in one header row of a worksheet to their zero-based column indexes, so
 * cells can be addressed by title. Titles are upper-cased and trimmed, and each gets its
 * occurrence number appended so repeated titles stay distinct: the first "Name" is key "NAME1",
 * the second "NAME2". Lookups rebuild the same key from a title and a match number.
 */
using System;
using System.Collections.Generic;
using GemBox.Spreadsheet;

namespace Galvelin.Common.Services.SpreadsheetService
{
    public class WorksheetColumnMap
    {
        #region - Ctors -

        public WorksheetColumnMap(ExcelWorksheet worksheet, int titleRowIndex = 0)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (titleRowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("titleRowIndex", "Title row index must be equal or greater than zero.");
            }

            // Only the used column range is scanned, and blank header cells are skipped, so their
            // indexes have no key.
            int columnsCount = worksheet.CalculateMaxUsedColumns();
            _columnIndexes = new Dictionary<string, int>();
            for (int i = 0; i < columnsCount; i++)
            {
                string columnTitle = worksheet.Cells[titleRowIndex, i].Value?.ToString();
                if (string.IsNullOrWhiteSpace(columnTitle))
                {
                    continue;
                }

                int counter = 1;
                columnTitle = columnTitle.ToUpper().Trim();
                string dictionaryKey =  $"{columnTitle}{counter}";
                // The counter climbs until it finds a free key, so a third "Name" header is stored
                // as "NAME3".
                while (_columnIndexes.ContainsKey(dictionaryKey))
                {
                    counter++;
                    dictionaryKey = $"{columnTitle}{counter}";
                }
                
                _columnIndexes.Add(dictionaryKey, i);
            }
        }

        #endregion //- Ctors -

        #region - Public Methods -

        public bool ColumnExists(string columnTitle)
        {
            ValidateColumn(columnTitle);

            // Lookups upper-case the title but do not trim it, so a title passed with surrounding
            // spaces finds no key.
            columnTitle = $"{columnTitle.ToUpper()}1";
            return _columnIndexes.ContainsKey(columnTitle);
        }

        public int GetColumnIndex(string columnTitle, int matchNumber = 1)
        {
            ValidateColumn(columnTitle);

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0.");
            }

            string dictionaryKey = $"{columnTitle.ToUpper()}{matchNumber}";
            int columnIndex;
            if (_columnIndexes.TryGetValue(dictionaryKey, out columnIndex))
            {
                return columnIndex;
            }

            // A missing title or match number throws here, unlike ColumnExists, which returns
            // false.
            throw new SpreadsheetException($"Column title {columnTitle} with match index equals to {matchNumber} is not found in the worksheet.");
        }

        #endregion //- Public Methods -

        #region - Private Methods -

        private void ValidateColumn(string columnTitle)
        {
            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentNullException("columnTitle");
            }

            // A header row with no titles leaves the map empty, and then every lookup throws,
            // ColumnExists too. So the SpreadsheetExtensions accessors throw for such a sheet
            // instead of returning null.
            if (_columnIndexes == null || _columnIndexes.Count <= 0)
            {
                throw new NullReferenceException("Dictionary with column mapping is not specified.");
            }
        }

        #endregion //- Private Methods -

        #region - Private Fields -

        /// <summary>
        /// Keys are an upper-cased title plus an occurrence number, and values are column indexes.
        /// The map is filled once in the constructor.
        /// </summary>
        private readonly Dictionary<string, int> _columnIndexes;

        #endregion //- Private Fields -
    }
}
