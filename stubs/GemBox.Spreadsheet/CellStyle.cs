// Stand-in for GemBox.Spreadsheet (not served): cell styles (alignment, number format, wrapping, font weight,
// fill) and colours; NpoiWorkbook writes them as NPOI cell styles.
using System.Drawing;

namespace GemBox.Spreadsheet
{
    public enum HorizontalAlignmentStyle
    {
        General,
        Left,
        Center,
        Right
    }

    public enum VerticalAlignmentStyle
    {
        Top,
        Center,
        Bottom
    }

    public enum FillPatternStyle
    {
        None,
        Solid
    }

    public enum ColorName
    {
        White,
        SteelBlue
    }

    public struct SpreadsheetColor
    {
        private SpreadsheetColor(Color color)
        {
            Color = color;
        }

        internal Color Color { get; }

        public static SpreadsheetColor FromName(ColorName name)
        {
            return new SpreadsheetColor(System.Drawing.Color.FromName(name.ToString()));
        }

        public static implicit operator SpreadsheetColor(Color color)
        {
            return new SpreadsheetColor(color);
        }
    }

    /// <summary>
    /// Only the weight is kept in this stub, whereas the GemBox.Spreadsheet font also carries name,
    /// size, colour, italic and underline.
    /// </summary>
    public sealed class ExcelFont
    {
        public const int NormalWeight = 400;
        public const int BoldWeight = 700;

        public int Weight { get; set; } = NormalWeight;
    }

    public sealed class FillPattern
    {
        public FillPatternStyle PatternStyle { get; private set; }

        public SpreadsheetColor PatternBackgroundColor { get; private set; }

        /// <summary>The colour a solid fill shows.</summary>
        public SpreadsheetColor PatternForegroundColor { get; private set; }

        public void SetSolid(SpreadsheetColor color)
        {
            SetPattern(FillPatternStyle.Solid, color, color);
        }

        public void SetPattern(FillPatternStyle patternStyle, SpreadsheetColor backgroundColor, SpreadsheetColor patternColor)
        {
            PatternStyle = patternStyle;
            PatternBackgroundColor = backgroundColor;
            PatternForegroundColor = patternColor;
        }
    }

    /// <summary>
    /// Only alignment, number format, wrapping, font weight and fill are held in this stub, whereas
    /// the GemBox.Spreadsheet style also has borders, indent, rotation and protection settings.
    /// </summary>
    public sealed class CellStyle
    {
        public CellStyle()
        {
        }

        public CellStyle(ExcelFile excelFile) : this()
        {
        }

        public HorizontalAlignmentStyle HorizontalAlignment { get; set; } = HorizontalAlignmentStyle.General;

        public VerticalAlignmentStyle VerticalAlignment { get; set; } = VerticalAlignmentStyle.Bottom;

        /// <summary>An Excel number format such as "#,##0.00" or "dd-MMM-yyyy"; null is General.</summary>
        public string NumberFormat { get; set; }

        public bool WrapText { get; set; }

        public ExcelFont Font { get; set; } = new ExcelFont();

        public FillPattern FillPattern { get; private set; } = new FillPattern();

        internal CellStyle Clone()
        {
            var copy = (CellStyle)MemberwiseClone();
            copy.Font = new ExcelFont { Weight = Font?.Weight ?? ExcelFont.NormalWeight };
            copy.FillPattern = new FillPattern();
            copy.FillPattern.SetPattern(FillPattern.PatternStyle, FillPattern.PatternBackgroundColor, FillPattern.PatternForegroundColor);
            return copy;
        }
    }
}
