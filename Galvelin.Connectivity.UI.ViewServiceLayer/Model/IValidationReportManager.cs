using System.Collections.Generic;
using Galvelin.Connect;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Model
{
    /// <summary>
    /// Holds validation errors from an upload and the raw report bytes, keyed by string.
    /// </summary>
    public interface IValidationReportManager
    {
        IList<UploadValidationErrorMessage> Errors { get; }

        /// <summary>
        /// Values are report file contents as raw bytes.
        /// </summary>
        IDictionary<string, byte[]> ErrorReportDictionary { get; }

        /// <summary>
        /// Saves file to the filesystem
        /// </summary>
        /// <param name="fileName">Original file name</param>
        /// <param name="reportFilePath">Path for the xml file</param>
        /// <returns>Directory saved into</returns>
        string SaveValidationReport(string fileName, string reportFilePath);
    }
}
