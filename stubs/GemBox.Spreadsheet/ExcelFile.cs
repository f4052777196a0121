// Stand-in for GemBox.Spreadsheet (not served): the workbook, its load/save options and document properties.
// Loading and saving hand the work to NPOI (.xls, .xlsx) and ExcelDataReader (CSV), see NpoiWorkbook and CsvWorkbook.
using System.Collections.Generic;
using System.IO;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelFile
    {
        public ExcelFile()
        {
            Worksheets = new ExcelWorksheetCollection();
            DocumentProperties = new DocumentProperties();
        }

        public ExcelWorksheetCollection Worksheets { get; }

        public DocumentProperties DocumentProperties { get; }

        /// <summary>Loads the file in the format its extension names (.xls, .xlsx or .csv).</summary>
        public static ExcelFile Load(string fileName)
        {
            return Load(fileName, LoadOptions.FromExtension(fileName));
        }

        public static ExcelFile Load(string fileName, LoadOptions options)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return Load(stream, options);
            }
        }

        public static ExcelFile Load(Stream stream, LoadOptions options)
        {
            return options.Read(stream);
        }

        /// <summary>Saves in the format the extension names (.xls or .xlsx).</summary>
        public void Save(string fileName)
        {
            Save(fileName, SaveOptions.FromExtension(fileName));
        }

        public void Save(string fileName, SaveOptions options)
        {
            using (var stream = File.Create(fileName))
            {
                NpoiWorkbook.Write(this, options.IsXlsx, stream);
            }
        }
    }

    public abstract class LoadOptions
    {
        public static LoadOptions XlsDefault => new SpreadsheetLoadOptions(false);

        public static LoadOptions XlsxDefault => new SpreadsheetLoadOptions(true);

        /// <summary>A new instance each time, so a caller's changes stay its own.</summary>
        public static CsvLoadOptions CsvDefault => new CsvLoadOptions();

        internal abstract ExcelFile Read(Stream stream);

        internal static LoadOptions FromExtension(string fileName)
        {
            // Only .xls, .xlsx and .csv load in this stub, and any other extension, such as .xlsm
            // or .ods, throws SpreadsheetException, whereas GemBox.Spreadsheet also loads those
            // formats by extension.
            switch (Path.GetExtension(fileName)?.ToLowerInvariant())
            {
                case ".xls":
                    return XlsDefault;
                case ".xlsx":
                    return XlsxDefault;
                case ".csv":
                    return CsvDefault;
                default:
                    throw new SpreadsheetException($"The file format of '{fileName}' is not supported.");
            }
        }
    }

    internal sealed class SpreadsheetLoadOptions : LoadOptions
    {
        private readonly bool _isXlsx;

        internal SpreadsheetLoadOptions(bool isXlsx)
        {
            _isXlsx = isXlsx;
        }

        internal override ExcelFile Read(Stream stream)
        {
            return NpoiWorkbook.Read(stream, _isXlsx);
        }
    }

    public sealed class CsvLoadOptions : LoadOptions
    {
        /// <summary>When true, fields that read as numbers become double values; otherwise every field stays text.</summary>
        public bool ParseNumbers { get; set; } = true;

        internal override ExcelFile Read(Stream stream)
        {
            return CsvWorkbook.Read(stream, ParseNumbers);
        }
    }

    public class SaveOptions
    {
        internal SaveOptions(bool isXlsx)
        {
            IsXlsx = isXlsx;
        }

        internal bool IsXlsx { get; }

        public static XlsxSaveOptions XlsxDefault => new XlsxSaveOptions();

        internal static SaveOptions FromExtension(string fileName)
        {
            // Only .xls and .xlsx are written in this stub, so .csv or any other extension throws
            // SpreadsheetException, whereas GemBox.Spreadsheet also saves CSV, ODS, PDF and other
            // formats picked by extension.
            switch (Path.GetExtension(fileName)?.ToLowerInvariant())
            {
                case ".xls":
                    return new SaveOptions(false);
                case ".xlsx":
                    return new SaveOptions(true);
                default:
                    throw new SpreadsheetException($"The file format of '{fileName}' is not supported.");
            }
        }
    }

    public sealed class XlsxSaveOptions : SaveOptions
    {
        public XlsxSaveOptions() : base(true)
        {
        }
    }

    public enum BuiltInDocumentProperties
    {
        Title,
        Subject,
        Author,
        Company
    }

    public sealed class DocumentProperties
    {
        public IDictionary<BuiltInDocumentProperties, string> BuiltIn { get; } = new Dictionary<BuiltInDocumentProperties, string>();

        public IDictionary<string, object> Custom { get; } = new Dictionary<string, object>();
    }
}
