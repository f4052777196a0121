using GemBox.Spreadsheet;

namespace Galvelin.Common.Entities
{
    /// <summary>
    /// A worksheet column: its header title, its width in characters (0 fits the column to its
    /// content) and the style of its cells.
    /// </summary>
    public class ExcelWorksheetColumn
    {
        public string Title { get; set; }
        public int Width { get; set; }
        public CellStyle CellStyle { get; set; }
    }
}
