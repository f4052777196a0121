// Stand-in for GemBox.Spreadsheet (not served): reads comma-separated text through ExcelDataReader into a
// one-sheet workbook; each record is a row, and with parseNumbers fields that read as numbers become doubles.
using System.Globalization;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace GemBox.Spreadsheet
{
    internal static class CsvWorkbook
    {
        public static ExcelFile Read(Stream stream, bool parseNumbers)
        {
            var file = new ExcelFile();
            var worksheet = file.Worksheets.Add("Sheet1");
            var configuration = new ExcelReaderConfiguration
            {
                FallbackEncoding = Encoding.UTF8,
                AutodetectSeparators = new[] { ',' },
                LeaveOpen = true
            };
            using (var reader = ExcelReaderFactory.CreateCsvReader(stream, configuration))
            {
                var rowIndex = 0;
                while (reader.Read())
                {
                    var row = worksheet.Rows[rowIndex++];
                    for (var column = 0; column < reader.FieldCount; column++)
                    {
                        var text = reader.GetValue(column) as string;
                        if (string.IsNullOrEmpty(text))
                        {
                            continue;
                        }

                        row.Cells[column].Value = parseNumbers && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                            ? (object)number
                            : text;
                    }
                }
            }

            return file;
        }
    }
}
