// Stand-in for GemBox.Spreadsheet (not served): rows, columns and a row's cells, made on first use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GemBox.Spreadsheet
{
    /// <summary>Count is one past the highest row used so far; rows[i] makes the rows up to i.</summary>
    public sealed class ExcelRowCollection : IEnumerable<ExcelRow>
    {
        private readonly ExcelWorksheet _worksheet;
        private readonly List<ExcelRow> _rows = new List<ExcelRow>();

        internal ExcelRowCollection(ExcelWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public int Count => _rows.Count;

        public ExcelRow this[int index]
        {
            get
            {
                while (_rows.Count <= index)
                {
                    _rows.Add(new ExcelRow(_worksheet, _rows.Count));
                }

                return _rows[index];
            }
        }

        public IEnumerator<ExcelRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ExcelRow
    {
        private int? _height;

        internal ExcelRow(ExcelWorksheet worksheet, int index)
        {
            Worksheet = worksheet;
            Index = index;
            Cells = new ExcelCellCollection(this);
        }

        internal ExcelWorksheet Worksheet { get; }

        public int Index { get; }

        public ExcelCellCollection Cells { get; }

        /// <summary>In 1/20 of a point.</summary>
        public int Height
        {
            get => _height ?? Worksheet.DefaultRowHeight;
            set => _height = value;
        }

        internal bool HasHeight => _height.HasValue;
    }

    public sealed class ExcelCellCollection
    {
        private readonly ExcelRow _row;

        internal ExcelCellCollection(ExcelRow row)
        {
            _row = row;
        }

        internal List<ExcelCell> Allocated { get; } = new List<ExcelCell>();

        public ExcelCell this[int columnIndex]
        {
            get
            {
                while (Allocated.Count <= columnIndex)
                {
                    Allocated.Add(new ExcelCell(_row, Allocated.Count));
                }

                return Allocated[columnIndex];
            }
        }

        internal void Remove(int columnIndex, int count)
        {
            if (columnIndex >= Allocated.Count)
            {
                return;
            }

            Allocated.RemoveRange(columnIndex, Math.Min(count, Allocated.Count - columnIndex));
            for (var i = columnIndex; i < Allocated.Count; i++)
            {
                Allocated[i].ColumnIndex = i;
            }
        }
    }

    public sealed class ExcelColumnCollection
    {
        private readonly ExcelWorksheet _worksheet;
        private readonly List<ExcelColumn> _columns = new List<ExcelColumn>();

        internal ExcelColumnCollection(ExcelWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        /// <summary>One past the highest column used so far, by a column setting or by a cell.</summary>
        public int Count => Math.Max(_columns.Count, _worksheet.Rows.Select(x => x.Cells.Allocated.Count).DefaultIfEmpty(0).Max());

        public ExcelColumn this[int index]
        {
            get
            {
                while (_columns.Count <= index)
                {
                    _columns.Add(new ExcelColumn(_worksheet, _columns.Count));
                }

                return _columns[index];
            }
        }

        internal ExcelColumn Find(int index) => index < _columns.Count ? _columns[index] : null;

        /// <summary>Removes count columns from columnIndex on; the columns and cells to their right move left.</summary>
        public void Remove(int columnIndex, int count)
        {
            if (columnIndex < _columns.Count)
            {
                _columns.RemoveRange(columnIndex, Math.Min(count, _columns.Count - columnIndex));
                for (var i = columnIndex; i < _columns.Count; i++)
                {
                    _columns[i].Index = i;
                }
            }

            foreach (var row in _worksheet.Rows)
            {
                row.Cells.Remove(columnIndex, count);
            }
        }
    }

    public sealed class ExcelColumn
    {
        private const int MaxWidth = 255 * 256;
        private int? _width;
        private CellStyle _style;

        internal ExcelColumn(ExcelWorksheet worksheet, int index)
        {
            Worksheet = worksheet;
            Index = index;
        }

        internal ExcelWorksheet Worksheet { get; }

        public int Index { get; internal set; }

        /// <summary>In 1/256 of a character.</summary>
        public int Width
        {
            get => _width ?? Worksheet.DefaultColumnWidth;
            set => _width = Math.Min(value, MaxWidth);
        }

        internal bool HasWidth => _width.HasValue;

        /// <summary>The style of the column's cells that have none of their own; null resets it.</summary>
        public CellStyle Style
        {
            get => _style ?? (_style = new CellStyle());
            set => _style = value;
        }

        internal CellStyle OwnStyle => _style;

        /// <summary>Sets the width to the longest text shown in the column, plus a margin of two characters.</summary>
        public void AutoFit()
        {
            // Width here comes from the character count of each raw value's default text, so
            // number formats, fonts and wrapped lines are not taken into account, whereas
            // GemBox.Spreadsheet measures the text as it is shown.
            var longest = 0;
            foreach (var row in Worksheet.Rows)
            {
                if (Index < row.Cells.Allocated.Count && row.Cells.Allocated[Index].Value != null)
                {
                    longest = Math.Max(longest, Convert.ToString(row.Cells.Allocated[Index].Value, CultureInfo.CurrentCulture).Length);
                }
            }

            Width = longest == 0 ? Worksheet.DefaultColumnWidth : (longest + 2) * 256;
        }
    }
}
