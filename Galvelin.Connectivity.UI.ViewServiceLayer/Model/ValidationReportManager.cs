/*
 * Builds validation reports keyed by output file name and writes them to disk on request. The
 * constructor merges the given error list with errors parsed out of incoming report files. Any
 * report file that yields no parsed errors is kept as raw bytes. It then groups the merged errors
 * by source file and renders one CSV report per file. ErrorReportDictionary therefore holds both
 * raw reports and generated ones, and SaveValidationReport writes one entry or all of them through
 * FileHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services.Repositories.Csv;
using Galvelin.Connectivity.UI.ViewServiceLayer.Helpers;
using Galvelin.Connectivity.UI.ViewServiceLayer.Resources;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Model
{
    public class ValidationReportManager : IValidationReportManager
    {
        private readonly IValidationReportCsvRepository _csvRepository;
        public IList<UploadValidationErrorMessage> Errors { get; private set; }
        /// <summary>
        /// Filled only by the constructor, with raw reports first and generated ones after. Its
        /// keys are names already passed through FileHelper.ConvertExcelFileName.
        /// </summary>
        public IDictionary<string, byte[]> ErrorReportDictionary { get; }

        public ValidationReportManager(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType, 
            IList<UploadValidationErrorMessage> errors, 
            IDictionary<string, byte[]> errorReportDictionary)
        {
            // The repository and the empty dictionary must exist before MergeErrors runs. It
            // parses with the repository and adds raw reports to the dictionary.
            _csvRepository = new ValidationReportCsvRepository(postOfficeEnvironmentType);
            ErrorReportDictionary = new Dictionary<string, byte[]>();
            Errors = errors;

            Errors = MergeErrors(Errors, errorReportDictionary, postOfficeEnvironmentType);
            // Runs after merging so that a raw report added for a name keeps that key, since
            // GenerateReportDictionary skips names already present.
            GenerateReportDictionary(postOfficeEnvironmentType);
        }

        public string SaveValidationReport(string fileName, string reportFilePath)
        {
            fileName.ThrowIfNull();
            reportFilePath.ThrowIfNull();

            // Passing the AllFiles resource string writes every report into reportFilePath and
            // returns that folder rather than a file path.
            if (fileName == ValidationReportResources.AllFiles)
            {
                foreach (var errorReport in ErrorReportDictionary)
                {
                    errorReport.Key.ThrowIfNull();
                    errorReport.Value.ThrowIfNull();

                    fileName = errorReport.Key;
                    FileHelper.SaveFileFromByteArray(FileHelper.GenerateReportFullFilePath(reportFilePath, fileName), errorReport.Value);
                }

                return reportFilePath;
            }

            // A single name must be a key of ErrorReportDictionary, meaning an already converted
            // name; otherwise the Dictionary indexer throws KeyNotFoundException.
            return FileHelper.SaveFileFromByteArray(FileHelper.GenerateReportFullFilePath(reportFilePath, fileName), ErrorReportDictionary[fileName]);
        }

        private IList<UploadValidationErrorMessage> MergeErrors(IList<UploadValidationErrorMessage> errors,
            IDictionary<string, byte[]> errorReportDictionary,
            PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            var mergedErrors = new List<UploadValidationErrorMessage>();

            // Given errors are copied without a duplicate check. Only errors parsed from report
            // files are checked against the merged list.
            if (!errors.IsNullOrEmpty())
            {
                foreach (var error in errors)
                {
                    mergedErrors.Add(error);
                }
            }

            if (!errorReportDictionary.IsNullOrEmpty())
            {
                foreach (var errorReport in errorReportDictionary)
                {
                    IList<UploadValidationErrorMessage> csvErrors = new List<UploadValidationErrorMessage>();

                    var reportError = false;
                    var fileName = errorReport.Key;
                    var fileContent = errorReport.Value;

                    try
                    {
                        csvErrors = _csvRepository.GetErrorMessages(fileName, fileContent);
                    }
                    catch (System.Exception)
                    {
                        // A report that throws while parsing is treated like one with no errors,
                        // and its bytes are kept as a raw report below.
                        reportError = true;
                    }
                    

                    if (!csvErrors.IsNullOrEmpty() && !reportError)
                    {
                        foreach (var csvError in csvErrors)
                        {
                            // The check runs against the growing merged list. An error already
                            // given, or parsed from an earlier report, is therefore added only
                            // once.
                            if (!IsCheckErrorPresent(mergedErrors, csvError))
                            {
                                mergedErrors.Add(csvError);
                            }
                        }
                    }
                    else
                    {
                        fileName = FileHelper.ConvertExcelFileName(fileName, postOfficeEnvironmentType);
                        // Add throws ArgumentException when two raw reports convert to the same
                        // name. For example, in CSV mode a.txt and a.csv both drop their extension
                        // and become a plus the CSV suffix.
                        ErrorReportDictionary.Add(fileName, fileContent);
                    }
                }
            }

            return mergedErrors;
        }

        private static bool IsCheckErrorPresent(IEnumerable<UploadValidationErrorMessage> errors, UploadValidationErrorMessage newError)
        {
            // Two errors match when all nine text fields are equal ignoring case. Two nulls count
            // as equal, but a null and an empty string do not, because null?.ToUpper() stays null.
            return  errors.FirstOrDefault(x => x.FileName?.ToUpper() == newError.FileName?.ToUpper() &&
                    x.TransactionType?.ToUpper() == newError.TransactionType?.ToUpper() &&
                    x.ErrorType?.ToUpper() == newError.ErrorType?.ToUpper() &&
                    x.ValidationRuleId?.ToUpper() == newError.ValidationRuleId?.ToUpper() &&
                    x.OwnerObjectName?.ToUpper() == newError.OwnerObjectName?.ToUpper() &&
                    x.OwnerObjectPropertyName?.ToUpper() == newError.OwnerObjectPropertyName?.ToUpper() &&
                    x.OwnerObjectPropertyValue?.ToUpper() == newError.OwnerObjectPropertyValue?.ToUpper() &&
                    x.AdditionalReference?.ToUpper() == newError.AdditionalReference?.ToUpper() &&
                    x.ErrorDescription?.ToUpper() == newError.ErrorDescription?.ToUpper()) != null;
        }

        private void GenerateReportDictionary(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // Each group holds the errors of one exact FileName. The name is taken from the
            // group's first error and converted to its output form; for example, a.xlsx keeps
            // .xlsx before the CSV or ZIP suffix is added.
            foreach (var errors in Errors.GroupBy(x => new { x.FileName }).Select(x => x.ToList()).ToList())
            {
                var fileName = errors?.FirstOrDefault()?.FileName;
                fileName = FileHelper.ConvertExcelFileName(fileName, postOfficeEnvironmentType);

                // Empty names are skipped, and so are names that already hold a raw report from
                // MergeErrors, so a raw report is never replaced.
                if (!fileName.IsNullOrEmpty() && !ErrorReportDictionary.ContainsKey(fileName))
                {
                    ErrorReportDictionary.Add(fileName, _csvRepository.GetValidationReportAsCsv(errors, fileName));
                }
            }
        }
    }
}
