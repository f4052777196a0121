/*
 * Contract that reads validation error messages from a named file's bytes and writes a list of
 * such messages out as CSV bytes, optionally naming the archive entry.
 */
using Galvelin.Common;
using Galvelin.Connect.Transactions;
using System.Collections.Generic;
using Galvelin.Common.Services;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Repositories.Csv
{
    public interface IValidationReportCsvRepository
    {
        IList<UploadValidationErrorMessage> GetErrorMessages(string fileName, byte[] fileContent);

        byte[] GetValidationReportAsCsv(IList<UploadValidationErrorMessage> validationMessages, string entityNameInZipArchive = null);
    }
}
