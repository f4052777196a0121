/*
 * Extension methods that read and write cells of a GemBox ExcelRow by column title instead of by
 * index, taking the index from a WorksheetColumnMap. Each accessor validates the row, map, title
 * and matchNumber the same way. When the title is absent from the map, each accessor returns null,
 * or does nothing in the setter, so optional columns need no checks by the caller. Typed getters
 * convert the raw cell value: strings are trimmed, dates and decimals are accepted only when the
 * cell already holds that type, and enums are parsed from the cell text.
 */
using System;
using System.Text.RegularExpressions;
using Galvelin.Common.Extensions;
using GemBox.Spreadsheet;

namespace Galvelin.Common.Services.SpreadsheetService
{
    public static class SpreadsheetExtensions
    {
        #region - Public Methods -

        /// <summary>
        /// Null, empty and whitespace-only values all give null; other text is trimmed, so " 42 "
        /// gives "42".
        /// </summary>
        public static string ToStringOrDefault(this object obj)
        {
            if (obj == null)
            {
                return null;
            }

            var str = obj.ToString().Trim();

            return (!string.IsNullOrWhiteSpace(str))
                ? str
                : null;
        }

        public static object GetCellValue(this ExcelRow row, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
        {
            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            // ColumnExists checks only the first occurrence of the title. If "Name" occurs once
            // and matchNumber is 2, GetColumnIndex throws SpreadsheetException instead of this
            // returning null.
            if (!columnMap.ColumnExists(columnTitle))
            {
                return null;
            }

            // The map stores zero-based worksheet column indexes, which index the row's cells
            // directly.
            return row.Cells[columnMap.GetColumnIndex(columnTitle, matchNumber)].Value;
        }

        public static void SetCellValue(this ExcelRow row, object value, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
        {
            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            if (!columnMap.ColumnExists(columnTitle))
            {
                return;
            }

            // A missing column makes the setter a no-op, so writing to an absent title loses the
            // value without an error.
            row.Cells[columnMap.GetColumnIndex(columnTitle, matchNumber)].Value = value;
        }

        public static string GetCellValueAsString(this ExcelRow row, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
        {
            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            if (!columnMap.ColumnExists(columnTitle))
            {
                return null;
            }

            var cellValue = row.Cells[columnMap.GetColumnIndex(columnTitle, matchNumber)].Value;

            // A cell with no value gives null, not an empty string; other values are converted
            // with ToInvariantString and then trimmed.
            return cellValue?.ToInvariantString().Trim();
        }

        public static DateTime? GetCellValueAsNullableDateTime(this ExcelRow row, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
        {
            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            if (!columnMap.ColumnExists(columnTitle))
            {
                return null;
            }

            var cellValue = row.Cells[columnMap.GetColumnIndex(columnTitle, matchNumber)].Value;

            // This cast succeeds only when the cell holds a boxed DateTime; a date typed as text
            // gives null, because nothing is parsed.
            return cellValue as DateTime?;
        }

        public static decimal? GetCellValueAsNullableDecimal(this ExcelRow row, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
        {
            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            if (!columnMap.ColumnExists(columnTitle))
            {
                return null;
            }

            var cellValue = row.Cells[columnMap.GetColumnIndex(columnTitle, matchNumber)].Value;
            // Only a boxed double converts, so text such as "12.5", or any other numeric type,
            // gives null.
            var cellAsDouble = cellValue as double?;
            if (!cellAsDouble.HasValue)
            {
                return null;
            }

            // The explicit double-to-decimal conversion throws OverflowException for NaN,
            // infinities and values outside the decimal range.
            return (decimal)cellAsDouble.Value;
        }

        public static TEnum? GetCellValueAsNullableEnum<TEnum>(this ExcelRow row, WorksheetColumnMap columnMap, string columnTitle, int matchNumber = 1)
            where TEnum: struct, IConvertible
        {
            // The generic constraints cannot limit TEnum to enums, so this is checked at run time,
            // before the argument checks.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            if (row == null)
            {
                throw new ArgumentException("Excel row object cannot be null", "row");
            }

            if (columnMap == null)
            {
                throw new ArgumentException("Column map object cannot be null", "columnMap");
            }

            if (string.IsNullOrWhiteSpace(columnTitle))
            {
                throw new ArgumentException("Column title cannot be null or empty", "columnTitle");
            }

            if (matchNumber < 1)
            {
                throw new ArgumentOutOfRangeException("matchNumber", "Match number value must be greater than 0");
            }

            // Reading through GetCellValueAsString means the text is already trimmed and
            // invariant. A missing column stays null instead of throwing.
            var cellValue = columnMap.ColumnExists(columnTitle)
                ? row.GetCellValueAsString(columnMap, columnTitle, matchNumber)
                : null;

            if (string.IsNullOrWhiteSpace(cellValue))
            {
                return null;
            }

            // \W removes every character that is not a letter, digit or underscore, so "In
            // Progress" and "in-progress" both become forms that match a member named InProgress,
            // ignoring case. A sign is removed too, so "-1" becomes "1".
            var enumParsedResult = new Regex(@"\W", RegexOptions.None).Replace(cellValue, "");
            
            TEnum parsedEnum;
            // Enum.TryParse also accepts numeric text, including numbers that match no defined
            // member, so "99" can parse successfully.
            var parseResult = Enum.TryParse(enumParsedResult, ignoreCase: true, result: out parsedEnum);

            // A failed parse gives null rather than an exception.
            return parseResult ? parsedEnum : (TEnum?)null;
        }

        #endregion //- Public Methods -
    }		
}
