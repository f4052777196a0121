// Stand-in for DevExpress.XtraGrid.Columns (DevExpress WinForms is not served): grid columns, their
// options and sort info as the Galvelin.Connectivity.UI.Forms and Galvelin.Submission designers and views set them. Written from those callers.
// Caption, FieldName, Visible, VisibleIndex, Width, MinWidth, MaxWidth, AllowSort, a memo ColumnEdit and
// SortInfo shape the GridView's DataGridView; the other options are stored and ignored.
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FilterPopupMode { Default, List, CheckedList, DateSmart, Date }

    public enum ColumnFilterPopupMode { Default, Classic, Excel, CheckedList }

    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public FilterPopupMode FilterPopupMode { get; set; }
    }

    public class GridColumn
    {
        private string caption = string.Empty;
        private string fieldName = string.Empty;
        private int width = 75;
        private int minWidth = 20;
        private int maxWidth;
        private bool pendingVisible;
        private int pendingVisibleIndex = -1;

        public string Name { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        /// <summary>The view the column was added to.</summary>
        public GridView View { get; internal set; }

        public string Caption
        {
            get => caption;
            set { caption = value ?? string.Empty; View?.LayoutChanged(); }
        }

        public string FieldName
        {
            get => fieldName;
            set { fieldName = value ?? string.Empty; View?.LayoutChanged(); }
        }

        public int Width
        {
            get => width;
            set { width = value; View?.LayoutChanged(); }
        }

        public int MinWidth
        {
            get => minWidth;
            set { minWidth = value; View?.LayoutChanged(); }
        }

        /// <summary>0 means no limit.</summary>
        public int MaxWidth
        {
            get => maxWidth;
            set { maxWidth = value; View?.LayoutChanged(); }
        }

        /// <summary>Showing a hidden column puts it after the visible ones; hiding it drops its index.</summary>
        public bool Visible
        {
            get => View != null ? View.IsColumnVisible(this) : pendingVisible;
            set
            {
                if (View == null)
                {
                    pendingVisible = value;
                }
                else if (value != View.IsColumnVisible(this))
                {
                    View.SetColumnVisibleIndex(this, value ? int.MaxValue : -1);
                }
            }
        }

        /// <summary>
        /// Position among the visible columns, -1 when hidden. Setting 0 or more shows the column at
        /// that position (past the end puts it last); setting -1 hides it.
        /// </summary>
        public int VisibleIndex
        {
            get => View != null ? View.GetColumnVisibleIndex(this) : (pendingVisible ? pendingVisibleIndex : -1);
            set
            {
                if (View == null)
                {
                    pendingVisibleIndex = value;
                    pendingVisible = value >= 0;
                }
                else
                {
                    View.SetColumnVisibleIndex(this, value);
                }
            }
        }

        /// <summary>Places a column set up before it was added to a view.</summary>
        internal void Attach(GridView view)
        {
            View = view;
            if (pendingVisible)
            {
                view.SetColumnVisibleIndex(this, pendingVisibleIndex >= 0 ? pendingVisibleIndex : int.MaxValue);
            }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        public GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.Attach(view);
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly GridView view;

        public GridColumnSortInfoCollection(GridView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var sortInfo in sortInfos)
            {
                Add(sortInfo);
            }
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            view.LayoutChanged();
        }
    }
}
