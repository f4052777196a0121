// Stand-in for GemBox.Spreadsheet (not served): worksheets, cell ranges and frozen panes, held in memory;
// NpoiWorkbook turns them into and out of .xls/.xlsx files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        private readonly List<ExcelWorksheet> _worksheets = new List<ExcelWorksheet>();

        public int Count => _worksheets.Count;

        public ExcelWorksheet this[int index] => _worksheets[index];

        /// <summary>Sheet names compare without case, as in Excel; an unknown name gives null.</summary>
        public ExcelWorksheet this[string name] =>
            _worksheets.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

        public ExcelWorksheet Add(string name)
        {
            var worksheet = new ExcelWorksheet(name);
            _worksheets.Add(worksheet);
            return worksheet;
        }

        public IEnumerator<ExcelWorksheet> GetEnumerator() => _worksheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ExcelWorksheet
    {
        internal ExcelWorksheet(string name)
        {
            Name = name;
            Rows = new ExcelRowCollection(this);
            Columns = new ExcelColumnCollection(this);
            Cells = new CellRange(this, 0, 0, int.MaxValue, int.MaxValue);
        }

        public string Name { get; set; }

        public ExcelRowCollection Rows { get; }

        public ExcelColumnCollection Columns { get; }

        /// <summary>The whole sheet; Cells[row, column] makes the cell on first use.</summary>
        public CellRange Cells { get; }

        public WorksheetPanes Panes { get; set; }

        /// <summary>In 1/256 of a character, like ExcelColumn.Width (8 characters).</summary>
        public int DefaultColumnWidth { get; set; } = 8 * 256;

        /// <summary>In 1/20 of a point, like ExcelRow.Height (15 points).</summary>
        public int DefaultRowHeight { get; set; } = 300;

        /// <summary>One past the last column holding a value or a style of its own, over all rows.</summary>
        public int CalculateMaxUsedColumns()
        {
            var max = 0;
            foreach (var row in Rows)
            {
                for (var i = row.Cells.Allocated.Count - 1; i >= max; i--)
                {
                    var cell = row.Cells.Allocated[i];
                    if (cell.Value != null || cell.HasOwnStyle)
                    {
                        max = i + 1;
                        break;
                    }
                }
            }

            return max;
        }

        /// <summary>The smallest range holding every used cell (only cells with a value when ignoreCellsWithoutValue), or null.</summary>
        public CellRange GetUsedCellRange(bool ignoreCellsWithoutValue)
        {
            int firstRow = int.MaxValue, firstColumn = int.MaxValue, lastRow = -1, lastColumn = -1;
            foreach (var row in Rows)
            {
                foreach (var cell in row.Cells.Allocated)
                {
                    if (cell.Value == null && (ignoreCellsWithoutValue || !cell.HasOwnStyle))
                    {
                        continue;
                    }

                    firstRow = Math.Min(firstRow, row.Index);
                    lastRow = Math.Max(lastRow, row.Index);
                    firstColumn = Math.Min(firstColumn, cell.ColumnIndex);
                    lastColumn = Math.Max(lastColumn, cell.ColumnIndex);
                }
            }

            return lastRow < 0 ? null : new CellRange(this, firstRow, firstColumn, lastRow, lastColumn);
        }
    }

    /// <summary>A rectangle of cells, given by absolute first and last row and column indexes.</summary>
    public sealed class CellRange
    {
        private readonly ExcelWorksheet _worksheet;

        internal CellRange(ExcelWorksheet worksheet, int firstRowIndex, int firstColumnIndex, int lastRowIndex, int lastColumnIndex)
        {
            _worksheet = worksheet;
            FirstRowIndex = firstRowIndex;
            FirstColumnIndex = firstColumnIndex;
            LastRowIndex = lastRowIndex;
            LastColumnIndex = lastColumnIndex;
        }

        public int FirstRowIndex { get; }

        public int FirstColumnIndex { get; }

        public int LastRowIndex { get; }

        public int LastColumnIndex { get; }

        /// <summary>Indexes are relative to the range's first row and column.</summary>
        public ExcelCell this[int row, int column] => _worksheet.Rows[FirstRowIndex + row].Cells[FirstColumnIndex + column];

        public CellRange GetSubrangeAbsolute(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            return new CellRange(_worksheet, firstRow, firstColumn, lastRow, lastColumn);
        }

        /// <summary>Setting gives every cell in the range this style object.</summary>
        public CellStyle Style
        {
            get => this[0, 0].Style;
            set
            {
                for (var row = FirstRowIndex; row <= LastRowIndex; row++)
                {
                    for (var column = FirstColumnIndex; column <= LastColumnIndex; column++)
                    {
                        _worksheet.Rows[row].Cells[column].Style = value;
                    }
                }
            }
        }
    }

    public enum PanesState
    {
        Frozen
    }

    /// <summary>Numbered as in the file formats' active-pane field.</summary>
    public enum PanePosition
    {
        BottomLeft = 2
    }

    public sealed class WorksheetPanes
    {
        /// <summary>Freezes frozenColumns columns and frozenRows rows; topLeftCell is the first cell shown in the lower-right pane.</summary>
        public WorksheetPanes(PanesState state, int frozenColumns, int frozenRows, string topLeftCell, PanePosition activePane)
        {
            State = state;
            FrozenColumns = frozenColumns;
            FrozenRows = frozenRows;
            TopLeftCell = topLeftCell;
            ActivePane = activePane;
        }

        public PanesState State { get; }

        public int FrozenColumns { get; }

        public int FrozenRows { get; }

        public string TopLeftCell { get; }

        public PanePosition ActivePane { get; }
    }
}
