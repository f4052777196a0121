// Stand-in for GemBox.Spreadsheet (not served): one cell, its value kept as Excel keeps it
// (int values as int, other numbers as double, dates as DateTime, text, bool or an error text).
using System;
using System.Globalization;
using NPOI.SS.UserModel;

namespace GemBox.Spreadsheet
{
    public enum CellValueType
    {
        Null,
        Int,
        Double,
        DateTime,
        String,
        Bool,
        Error
    }

    public sealed class ExcelCell
    {
        private object _value;
        private CellStyle _style;

        internal ExcelCell(ExcelRow row, int columnIndex)
        {
            Row = row;
            ColumnIndex = columnIndex;
        }

        internal ExcelRow Row { get; }

        internal int ColumnIndex { get; set; }

        public ExcelColumn Column => Row.Worksheet.Columns[ColumnIndex];

        public CellValueType ValueType { get; private set; }

        /// <summary>Integral numbers up to int size are kept as int, other numbers as double; values of other types as their text.</summary>
        public object Value
        {
            get => _value;
            set
            {
                switch (value)
                {
                    case null:
                    case DBNull _:
                        Set(null, CellValueType.Null);
                        break;
                    case int _:
                    case short _:
                    case ushort _:
                    case byte _:
                    case sbyte _:
                        Set(Convert.ToInt32(value), CellValueType.Int);
                        break;
                    case long _:
                    case uint _:
                    case ulong _:
                    case float _:
                    case double _:
                    case decimal _:
                        Set(Convert.ToDouble(value, CultureInfo.InvariantCulture), CellValueType.Double);
                        break;
                    case DateTime date:
                        Set(date, CellValueType.DateTime);
                        break;
                    case bool flag:
                        Set(flag, CellValueType.Bool);
                        break;
                    case string text:
                        Set(text, CellValueType.String);
                        break;
                    default:
                        Set(Convert.ToString(value, CultureInfo.CurrentCulture), CellValueType.String);
                        break;
                }
            }
        }

        public int IntValue => Convert.ToInt32(_value, CultureInfo.CurrentCulture);

        public double DoubleValue => Convert.ToDouble(_value, CultureInfo.CurrentCulture);

        public DateTime DateTimeValue => Convert.ToDateTime(_value, CultureInfo.CurrentCulture);

        public bool BoolValue => Convert.ToBoolean(_value, CultureInfo.CurrentCulture);

        public string StringValue => _value as string ?? Convert.ToString(_value, CultureInfo.CurrentCulture);

        /// <summary>
        /// The cell's own style. Read before one is set, it starts as a copy of the column's style, so changing it
        /// changes this cell only. Setting keeps the object given (shared when given to several cells).
        /// </summary>
        public CellStyle Style
        {
            get => _style ?? (_style = Row.Worksheet.Columns.Find(ColumnIndex)?.OwnStyle?.Clone() ?? new CellStyle());
            set => _style = value;
        }

        internal bool HasOwnStyle => _style != null;

        /// <summary>What the file gets: the cell's own style, else its column's, else none.</summary>
        internal CellStyle EffectiveStyle => _style ?? Row.Worksheet.Columns.Find(ColumnIndex)?.OwnStyle;

        /// <summary>Turns an Excel serial day number into a date, in the 1900 or the 1904 date system.</summary>
        public static DateTime ConvertExcelNumberToDateTime(double num, bool use1904DateSystem)
        {
            return DateUtil.GetJavaDate(num, use1904DateSystem);
        }

        internal void SetError(string errorText)
        {
            Set(errorText, CellValueType.Error);
        }

        private void Set(object value, CellValueType valueType)
        {
            _value = value;
            ValueType = valueType;
        }
    }
}
