// Stand-in for DevExpress.Data (DevExpress WinForms is not served): the sort order the grid's SortInfo
// uses (applied by XtraGrid.Views.Grid.GridView) and the unbound column type the designers set (stored).
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
