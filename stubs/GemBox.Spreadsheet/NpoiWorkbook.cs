// Stand-in for GemBox.Spreadsheet (not served): reads and writes .xls/.xlsx through NPOI, turning NPOI's
// workbook into this library's in-memory sheets and back (values, styles, widths, heights, frozen panes, properties).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NpoiHorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using NpoiVerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;

namespace GemBox.Spreadsheet
{
    internal static class NpoiWorkbook
    {
        public static ExcelFile Read(Stream stream, bool isXlsx)
        {
            IWorkbook workbook = isXlsx ? (IWorkbook)new XSSFWorkbook(stream) : new HSSFWorkbook(stream);
            // The workbook's document properties are never read into the file here, unlike GemBox,
            // which loads them along with the sheets.
            var file = new ExcelFile();
            var styles = new Dictionary<short, CellStyle>();
            for (var i = 0; i < workbook.NumberOfSheets; i++)
            {
                var sheet = workbook.GetSheetAt(i);
                var worksheet = file.Worksheets.Add(sheet.SheetName);
                foreach (IRow row in sheet)
                {
                    var excelRow = worksheet.Rows[row.RowNum];
                    if (row.Height != sheet.DefaultRowHeight)
                    {
                        excelRow.Height = row.Height;
                    }

                    foreach (var cell in row.Cells)
                    {
                        var excelCell = excelRow.Cells[cell.ColumnIndex];
                        ReadValue(cell, cell.CellType, excelCell);
                        if (cell.CellStyle != null && cell.CellStyle.Index != 0)
                        {
                            if (!styles.TryGetValue(cell.CellStyle.Index, out var style))
                            {
                                styles[cell.CellStyle.Index] = style = ReadStyle(cell.CellStyle, workbook);
                            }

                            excelCell.Style = style;
                        }
                    }
                }

                for (var column = 0; column < worksheet.Columns.Count; column++)
                {
                    var width = (int)sheet.GetColumnWidth(column);
                    if (width != sheet.DefaultColumnWidth * 256)
                    {
                        worksheet.Columns[column].Width = width;
                    }
                }

                var pane = sheet.PaneInformation;
                // Only frozen panes are carried over; a split pane is dropped here, while GemBox
                // also reads split panes.
                if (pane != null && pane.IsFreezePane())
                {
                    worksheet.Panes = new WorksheetPanes(PanesState.Frozen, pane.VerticalSplitPosition, pane.HorizontalSplitPosition,
                        new CellReference(pane.HorizontalSplitTopRow, pane.VerticalSplitLeftColumn).FormatAsString(), (PanePosition)pane.ActivePane);
                }
            }

            return file;
        }

        public static void Write(ExcelFile file, bool isXlsx, Stream stream)
        {
            IWorkbook workbook = isXlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            WriteProperties(file.DocumentProperties, workbook);
            var styles = new StyleWriter(workbook);
            foreach (var worksheet in file.Worksheets)
            {
                var sheet = workbook.CreateSheet(worksheet.Name);
                for (var column = 0; column < worksheet.Columns.Count; column++)
                {
                    var excelColumn = worksheet.Columns.Find(column);
                    if (excelColumn?.HasWidth == true)
                    {
                        sheet.SetColumnWidth(column, excelColumn.Width);
                    }

                    if (excelColumn?.OwnStyle != null)
                    {
                        sheet.SetDefaultColumnStyle(column, styles.Get(excelColumn.OwnStyle, null));
                    }
                }

                foreach (var excelRow in worksheet.Rows)
                {
                    var row = sheet.CreateRow(excelRow.Index);
                    if (excelRow.HasHeight)
                    {
                        row.Height = (short)excelRow.Height;
                    }

                    foreach (var excelCell in excelRow.Cells.Allocated)
                    {
                        var style = excelCell.EffectiveStyle;
                        if (excelCell.Value == null && style == null)
                        {
                            continue;
                        }

                        var cell = row.CreateCell(excelCell.ColumnIndex);
                        var defaultFormat = WriteValue(excelCell, cell);
                        if (style != null || defaultFormat != null)
                        {
                            cell.CellStyle = styles.Get(style, defaultFormat);
                        }
                    }
                }

                if (worksheet.Panes?.State == PanesState.Frozen)
                {
                    var topLeft = new CellReference(worksheet.Panes.TopLeftCell);
                    sheet.CreateFreezePane(worksheet.Panes.FrozenColumns, worksheet.Panes.FrozenRows, topLeft.Col, topLeft.Row);
                }
            }

            workbook.Write(stream);
        }

        private static void ReadValue(ICell cell, CellType cellType, ExcelCell excelCell)
        {
            switch (cellType)
            {
                case CellType.Numeric:
                    // A whole number in int range is kept as int (see ExcelCell), other numbers as double.
                    var number = cell.NumericCellValue;
                    excelCell.Value = DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue
                        : number == Math.Floor(number) && number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                    break;
                case CellType.String:
                    excelCell.Value = cell.StringCellValue;
                    break;
                case CellType.Boolean:
                    excelCell.Value = cell.BooleanCellValue;
                    break;
                case CellType.Formula:
                    // A formula cell keeps only its cached result here, so saving the file again
                    // writes a plain value where GemBox, which loads the formula itself, would
                    // write the formula back.
                    ReadValue(cell, cell.CachedFormulaResultType, excelCell);
                    break;
                case CellType.Error:
                    excelCell.SetError(FormulaError.ForInt(cell.ErrorCellValue).String);
                    break;
            }
        }

        /// <summary>Writes the value; returns the number format a date needs when its style gives none.</summary>
        private static string WriteValue(ExcelCell excelCell, ICell cell)
        {
            switch (excelCell.ValueType)
            {
                case CellValueType.Int:
                case CellValueType.Double:
                    cell.SetCellValue(excelCell.DoubleValue);
                    return null;
                case CellValueType.DateTime:
                    var date = excelCell.DateTimeValue;
                    cell.SetCellValue(date);
                    return string.IsNullOrEmpty(excelCell.EffectiveStyle?.NumberFormat)
                        ? (date.TimeOfDay == TimeSpan.Zero ? "yyyy-mm-dd" : "yyyy-mm-dd hh:mm:ss")
                        : null;
                case CellValueType.Bool:
                    cell.SetCellValue(excelCell.BoolValue);
                    return null;
                case CellValueType.Error:
                    cell.SetCellErrorValue(FormulaError.ForString(excelCell.StringValue).Code);
                    return null;
                case CellValueType.String:
                    cell.SetCellValue(excelCell.StringValue);
                    return null;
                default:
                    return null;
            }
        }

        private static CellStyle ReadStyle(ICellStyle cellStyle, IWorkbook workbook)
        {
            // Only alignment, number format, wrapping, bold weight and a solid fill colour are
            // read; font name, size, colour, italics, borders and other fill patterns are dropped,
            // whereas GemBox loads them all.
            var style = new CellStyle
            {
                HorizontalAlignment = Enum.TryParse(cellStyle.Alignment.ToString(), out HorizontalAlignmentStyle horizontal) ? horizontal : HorizontalAlignmentStyle.General,
                VerticalAlignment = Enum.TryParse(cellStyle.VerticalAlignment.ToString(), out VerticalAlignmentStyle vertical) ? vertical : VerticalAlignmentStyle.Bottom,
                NumberFormat = cellStyle.DataFormat == 0 ? null : cellStyle.GetDataFormatString(),
                WrapText = cellStyle.WrapText,
                Font = new ExcelFont { Weight = cellStyle.GetFont(workbook).IsBold ? ExcelFont.BoldWeight : ExcelFont.NormalWeight }
            };
            byte[] rgb;
            try
            {
                rgb = cellStyle.FillPattern == NPOI.SS.UserModel.FillPattern.SolidForeground ? cellStyle.FillForegroundColorColor?.RGB : null;
            }
            catch (Exception)
            {
                // A fill NPOI cannot read (an empty <patternFill/>, as some spreadsheet tools write it) is no fill.
                rgb = null;
            }

            if (rgb != null)
            {
                style.FillPattern.SetSolid(System.Drawing.Color.FromArgb(rgb[0], rgb[1], rgb[2]));
            }

            return style;
        }

        private static void WriteProperties(DocumentProperties properties, IWorkbook workbook)
        {
            // Only author, company, title and subject are written from the built-in properties,
            // and each custom property is turned into a string, whereas GemBox writes its other
            // built-in properties and keeps typed custom values.
            properties.BuiltIn.TryGetValue(BuiltInDocumentProperties.Author, out var author);
            properties.BuiltIn.TryGetValue(BuiltInDocumentProperties.Company, out var company);
            properties.BuiltIn.TryGetValue(BuiltInDocumentProperties.Title, out var title);
            properties.BuiltIn.TryGetValue(BuiltInDocumentProperties.Subject, out var subject);
            if (workbook is XSSFWorkbook xssf)
            {
                var xmlProperties = xssf.GetProperties();
                xmlProperties.CoreProperties.Creator = author;
                xmlProperties.CoreProperties.Title = title;
                xmlProperties.CoreProperties.Subject = subject;
                xmlProperties.ExtendedProperties.GetUnderlyingProperties().Company = company;
                foreach (var custom in properties.Custom)
                {
                    xmlProperties.CustomProperties.AddProperty(custom.Key, Convert.ToString(custom.Value));
                }

                return;
            }

            var hssf = (HSSFWorkbook)workbook;
            hssf.CreateInformationProperties();
            hssf.SummaryInformation.Author = author;
            hssf.SummaryInformation.Title = title;
            hssf.SummaryInformation.Subject = subject;
            hssf.DocumentSummaryInformation.Company = company;
            var customProperties = new CustomProperties();
            foreach (var custom in properties.Custom)
            {
                customProperties.Put(custom.Key, Convert.ToString(custom.Value));
            }

            hssf.DocumentSummaryInformation.CustomProperties = customProperties;
        }

        /// <summary>Makes one NPOI style per distinct look, as a workbook holds a limited number of styles.</summary>
        private sealed class StyleWriter
        {
            private readonly IWorkbook _workbook;
            private readonly Dictionary<string, ICellStyle> _styles = new Dictionary<string, ICellStyle>();
            private readonly Dictionary<bool, IFont> _fonts = new Dictionary<bool, IFont>();

            public StyleWriter(IWorkbook workbook)
            {
                _workbook = workbook;
            }

            public ICellStyle Get(CellStyle style, string defaultFormat)
            {
                style = style ?? new CellStyle();
                var format = string.IsNullOrEmpty(style.NumberFormat) ? defaultFormat : style.NumberFormat;
                var bold = (style.Font?.Weight ?? ExcelFont.NormalWeight) >= ExcelFont.BoldWeight;
                var fill = style.FillPattern.PatternStyle == FillPatternStyle.Solid ? (System.Drawing.Color?)style.FillPattern.PatternForegroundColor.Color : null;
                // The key holds only the properties this stub writes, so styles that differ only
                // in borders, font name, size or colour share one NPOI style, and those properties
                // never reach the file as they would through GemBox.
                var key = $"{style.HorizontalAlignment}|{style.VerticalAlignment}|{format}|{style.WrapText}|{bold}|{fill?.ToArgb()}";
                if (_styles.TryGetValue(key, out var cellStyle))
                {
                    return cellStyle;
                }

                cellStyle = _workbook.CreateCellStyle();
                cellStyle.Alignment = (NpoiHorizontalAlignment)Enum.Parse(typeof(NpoiHorizontalAlignment), style.HorizontalAlignment.ToString());
                cellStyle.VerticalAlignment = (NpoiVerticalAlignment)Enum.Parse(typeof(NpoiVerticalAlignment), style.VerticalAlignment.ToString());
                cellStyle.WrapText = style.WrapText;
                if (!string.IsNullOrEmpty(format))
                {
                    cellStyle.DataFormat = _workbook.CreateDataFormat().GetFormat(format);
                }

                if (!_fonts.TryGetValue(bold, out var font))
                {
                    _fonts[bold] = font = _workbook.CreateFont();
                    font.IsBold = bold;
                }

                cellStyle.SetFont(font);
                if (fill.HasValue)
                {
                    cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                    SetFillColor(cellStyle, fill.Value);
                }

                _styles[key] = cellStyle;
                return cellStyle;
            }

            private void SetFillColor(ICellStyle cellStyle, System.Drawing.Color color)
            {
                if (cellStyle is XSSFCellStyle xssfStyle)
                {
                    xssfStyle.SetFillForegroundColor(new XSSFColor(new[] { color.R, color.G, color.B }));
                    return;
                }

                var palette = ((HSSFWorkbook)_workbook).GetCustomPalette();
                var paletteColor = palette.FindColor(color.R, color.G, color.B) ?? palette.FindSimilarColor(color.R, color.G, color.B);
                cellStyle.FillForegroundColor = paletteColor.Indexed;
            }
        }
    }
}
