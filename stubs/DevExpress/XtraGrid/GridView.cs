// Stand-in for DevExpress.XtraGrid.Views (DevExpress WinForms is not served): BaseView and GridView, the
// view a GridControl shows its rows through, drawn into the control's DataGridView. Written from the Galvelin.Connectivity.UI.Forms
// and Galvelin.Submission callers. Rows are read from any list or list source by FieldName, sorted by SortInfo, and
// shown in the visible columns in VisibleIndex order; a row handle is the row's place on screen
// (GridControl.InvalidRowHandle when none). Focus, GetRow, GetRowCellValue, GetFocusedDisplayText,
// BestFitColumns, DoubleClick and KeyDown work; the Options* and Appearance settings are stored and,
// except MultiSelect and RowAutoHeight, ignored. Filter popups are not drawn, so
// ShowFilterPopupCheckedListBox is never raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never, ColumnFilterPopup }

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int initCount;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                var old = gridControl;
                gridControl = value;
                OnGridControlChanged(old, value);
            }
        }

        /// <summary>True when this view is the main view of its grid control.</summary>
        internal bool IsShown => gridControl != null && gridControl.MainView == this;

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }

            LayoutChanged();
        }

        /// <summary>Draws the grid again when a column, sort or option that shows has changed.</summary>
        internal void LayoutChanged()
        {
            if (initCount == 0 && IsShown)
            {
                gridControl.RefreshDataView();
            }
        }

        /// <summary>Fills the grid control's DataGridView from its DataSource.</summary>
        internal abstract void Populate();

        protected virtual void OnGridControlChanged(GridControl oldControl, GridControl newControl)
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public ColumnFilterPopupMode ColumnFilterPopupMode { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool RowAutoHeight { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
    }

    public class FilterPopupCheckedListBoxEventArgs : EventArgs
    {
        public FilterPopupCheckedListBoxEventArgs(GridColumn column, RepositoryItemPopupContainerEdit checkedComboBox)
        {
            Column = column;
            CheckedComboBox = checkedComboBox;
        }

        public GridColumn Column { get; }
        public RepositoryItemPopupContainerEdit CheckedComboBox { get; }
    }

    public delegate void FilterPopupCheckedListBoxEventHandler(object sender, FilterPopupCheckedListBoxEventArgs e);

    public class GridView : BaseView
    {
        private readonly List<GridColumn> visibleColumns = new List<GridColumn>();
        private readonly List<object> rows = new List<object>();
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn focusedColumn;
        private bool populating;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public int DetailHeight { get; set; } = 350;
        public int FixedLineWidth { get; set; } = 2;
        public bool ActiveFilterEnabled { get; set; } = true;
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        public event EventHandler DoubleClick;

        public event KeyEventHandler KeyDown;

        public event FilterPopupCheckedListBoxEventHandler ShowFilterPopupCheckedListBox;

        /// <summary>The focused row's handle; GridControl.InvalidRowHandle when no row is shown.</summary>
        public int FocusedRowHandle
        {
            get => IsShown ? focusedRowHandle : GridControl.InvalidRowHandle;
            set
            {
                if (IsShown && value >= 0 && value < rows.Count)
                {
                    focusedRowHandle = value;
                    MoveCurrentCell();
                }
            }
        }

        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                focusedColumn = value;
                MoveCurrentCell();
            }
        }

        /// <summary>The data source row shown at the handle; null for an invalid handle.</summary>
        public object GetRow(int rowHandle)
        {
            return IsShown && rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return GetFieldValue(GetRow(rowHandle), fieldName);
        }

        /// <summary>The text of the focused cell; empty when no cell is focused or it holds null.</summary>
        public string GetFocusedDisplayText()
        {
            // The text is the raw field value passed through Convert.ToString. DevExpress returns
            // the cell's display text as the column's editor and display format render it, so
            // formatted numbers and dates can read differently from this stub.
            var value = focusedColumn == null ? null : GetRowCellValue(FocusedRowHandle, focusedColumn.FieldName);
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public void BestFitColumns()
        {
            BestFitColumns(false);
        }

        /// <summary>Sizes each visible column to its header and cells, within its MinWidth and MaxWidth.</summary>
        public void BestFitColumns(bool fast)
        {
            if (!IsShown)
            {
                return;
            }

            foreach (DataGridViewColumn gridColumn in GridControl.Grid.Columns)
            {
                var column = (GridColumn)gridColumn.Tag;
                var width = gridColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                if (column.MaxWidth > 0)
                {
                    width = Math.Min(width, column.MaxWidth);
                }

                gridColumn.Width = Math.Max(width, gridColumn.MinimumWidth);
            }
        }

        internal bool IsColumnVisible(GridColumn column)
        {
            return visibleColumns.Contains(column);
        }

        internal int GetColumnVisibleIndex(GridColumn column)
        {
            return visibleColumns.IndexOf(column);
        }

        /// <summary>Moves the column to the index among the visible ones (past the end: last); below 0 hides it.</summary>
        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            visibleColumns.Remove(column);
            if (index >= 0)
            {
                visibleColumns.Insert(Math.Min(index, visibleColumns.Count), column);
            }

            LayoutChanged();
        }

        internal override void Populate()
        {
            var grid = GridControl.Grid;
            populating = true;
            try
            {
                grid.Rows.Clear();
                grid.Columns.Clear();
                grid.MultiSelect = OptionsSelection.MultiSelect;
                grid.AutoSizeRowsMode = OptionsView.RowAutoHeight
                    ? DataGridViewAutoSizeRowsMode.AllCells
                    : DataGridViewAutoSizeRowsMode.None;

                foreach (var column in visibleColumns)
                {
                    var gridColumn = new DataGridViewTextBoxColumn
                    {
                        Name = column.Name,
                        HeaderText = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption,
                        MinimumWidth = Math.Max(2, column.MinWidth),
                        SortMode = column.OptionsColumn.AllowSort == DefaultBoolean.False
                            ? DataGridViewColumnSortMode.NotSortable
                            : DataGridViewColumnSortMode.Automatic,
                        Tag = column
                    };
                    gridColumn.Width = Math.Max(column.Width, gridColumn.MinimumWidth);
                    if (column.ColumnEdit is RepositoryItemMemoEdit)
                    {
                        gridColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }

                    grid.Columns.Add(gridColumn);
                }

                rows.Clear();
                rows.AddRange(Sort(GetSourceRows(GridControl.DataSource)));
                if (grid.Columns.Count > 0)
                {
                    foreach (var row in rows)
                    {
                        var gridRow = new DataGridViewRow { Tag = row };
                        gridRow.CreateCells(grid, visibleColumns.Select(x => GetFieldValue(row, x.FieldName)).ToArray());
                        grid.Rows.Add(gridRow);
                    }
                }

                // Every redraw puts focus back on the first row, even one caused only by a
                // caption, width or visibility change. In DevExpress the focused row stays where
                // it was across layout changes.
                focusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            }
            finally
            {
                populating = false;
            }

            MoveCurrentCell();
        }

        protected override void OnGridControlChanged(GridControl oldControl, GridControl newControl)
        {
            if (oldControl != null)
            {
                oldControl.Grid.CurrentCellChanged -= OnGridCurrentCellChanged;
                oldControl.Grid.Sorted -= OnGridSorted;
                oldControl.Grid.DoubleClick -= OnGridDoubleClick;
                oldControl.Grid.KeyDown -= OnGridKeyDown;
            }

            if (newControl != null)
            {
                newControl.Grid.CurrentCellChanged += OnGridCurrentCellChanged;
                newControl.Grid.Sorted += OnGridSorted;
                newControl.Grid.DoubleClick += OnGridDoubleClick;
                newControl.Grid.KeyDown += OnGridKeyDown;
            }
        }

        private void OnGridCurrentCellChanged(object sender, EventArgs e)
        {
            var cell = GridControl.Grid.CurrentCell;
            if (!IsShown || populating || cell == null)
            {
                return;
            }

            focusedRowHandle = cell.RowIndex;
            focusedColumn = (GridColumn)GridControl.Grid.Columns[cell.ColumnIndex].Tag;
        }

        // A click on a column header sorts the DataGridView; the row handles follow the new order.
        private void OnGridSorted(object sender, EventArgs e)
        {
            if (!IsShown)
            {
                return;
            }

            // A header click here only reorders the rows the view holds and leaves SortInfo as it
            // was; in DevExpress the click changes the column's SortOrder and the view's SortInfo,
            // so code that reads SortInfo after a click sees the sort the user picked.
            var grid = GridControl.Grid;
            rows.Clear();
            rows.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(x => x.Tag));
            OnGridCurrentCellChanged(sender, e);
        }

        private void OnGridDoubleClick(object sender, EventArgs e)
        {
            if (IsShown)
            {
                DoubleClick?.Invoke(this, e);
            }
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (IsShown)
            {
                KeyDown?.Invoke(this, e);
            }
        }

        /// <summary>Puts the DataGridView's current cell on the focused row and column.</summary>
        private void MoveCurrentCell()
        {
            if (!IsShown || populating)
            {
                return;
            }

            var grid = GridControl.Grid;
            if (focusedRowHandle < 0 || focusedRowHandle >= grid.Rows.Count || grid.Columns.Count == 0)
            {
                return;
            }

            var columnIndex = Math.Max(0, visibleColumns.IndexOf(focusedColumn));
            populating = true;
            try
            {
                grid.CurrentCell = grid.Rows[focusedRowHandle].Cells[columnIndex];
            }
            finally
            {
                populating = false;
            }
        }

        /// <summary>
        /// Each column's SortMode is ignored here, and rows are always ordered by their raw field
        /// values through ValueComparer. In DevExpress, DisplayText sorts by the shown text and
        /// Custom raises the view's CustomColumnSort event.
        /// </summary>
        private IEnumerable<object> Sort(IEnumerable<object> source)
        {
            IOrderedEnumerable<object> ordered = null;
            foreach (var info in SortInfo.Where(x => x.Column != null && x.SortOrder != ColumnSortOrder.None))
            {
                var fieldName = info.Column.FieldName;
                Func<object, object> key = row => GetFieldValue(row, fieldName);
                var descending = info.SortOrder == ColumnSortOrder.Descending;
                if (ordered == null)
                {
                    ordered = descending ? source.OrderByDescending(key, ValueComparer.Instance) : source.OrderBy(key, ValueComparer.Instance);
                }
                else
                {
                    ordered = descending ? ordered.ThenByDescending(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance);
                }
            }

            return ordered ?? source;
        }

        private static IEnumerable<object> GetSourceRows(object dataSource)
        {
            var list = dataSource is IListSource listSource ? listSource.GetList() : dataSource;
            return list is IEnumerable enumerable && !(list is string)
                ? enumerable.Cast<object>().ToList()
                : new List<object>();
        }

        private static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            return TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row);
        }

        /// <summary>Orders cell values: null first, comparable values of one type by value, others by text.</summary>
        private sealed class ValueComparer : IComparer<object>
        {
            internal static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return x == null ? (y == null ? 0 : -1) : 1;
                }

                if (x.GetType() == y.GetType() && x is IComparable comparable)
                {
                    return comparable.CompareTo(y);
                }

                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}
