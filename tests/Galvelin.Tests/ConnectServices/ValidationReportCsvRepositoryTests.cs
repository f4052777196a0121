/*
 * Writes two upload validation error messages through ValidationReportCsvRepository into a zipped
 * CSV report, then reads the report back and checks the round trip field by field. The zip entry
 * takes the XML file name with its extension changed to .csv. Reading tags every row with the file
 * name passed to the reader. Values holding commas and double quotes must come back unchanged.
 */
using System.Collections.Generic;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Connect;
using Galvelin.Connect.Services.Repositories.Csv;
using Xunit;

namespace Galvelin.Tests.ConnectServices
{
    public class ValidationReportCsvRepositoryTests
    {
        [Fact]
        public void DohReportIsWrittenAsZippedCsvAndReadBack()
        {
            // The first message puts commas and embedded double quotes in its values to exercise
            // CSV quoting; the second sets no reference fields at all.
            var messages = new List<UploadValidationErrorMessage>
            {
                new UploadValidationErrorMessage
                {
                    TransactionType = "Claim.Submission", ErrorType = "Error", ValidationRuleId = "0042",
                    OwnerObjectName = "Activity", OwnerObjectPropertyName = "Code", OwnerObjectPropertyValue = "99213, \"99214\"",
                    ReferenceObjectName = "Claim", ReferenceObjectPropertyName = "ID", ReferenceObjectPropertyValue = "CLM \"1\"",
                    ErrorDescription = "Code \"99214\" is not allowed"
                },
                new UploadValidationErrorMessage
                {
                    TransactionType = "Claim.Submission", ErrorType = "Warning", ValidationRuleId = "0107",
                    OwnerObjectName = "Claim", OwnerObjectPropertyName = "Net", OwnerObjectPropertyValue = "87.50",
                    ErrorDescription = "Net differs from the activities"
                }
            };
            var repository = new ValidationReportCsvRepository(PostOfficeEnvironmentTypeEnum.Shafafiya);

            var report = repository.GetValidationReportAsCsv(messages, "MF1234_claims.xml");

            string entryName;
            // Only the entry name, returned through the out parameter, is checked; the unzipped
            // content is discarded.
            ZipArchivingManager.UnzipContent(report, out entryName);
            Assert.Equal("MF1234_claims.csv", entryName);

            // The name given here, not the zip entry name, is what each read row carries as
            // FileName.
            var read = repository.GetErrorMessages("report.zip", report);

            // The writer ends the file with a blank line, which reads back as a row with no values.
            Assert.Equal(3, read.Count);
            // The empty trailing row gets a null ErrorType but an ErrorDescription of N/A, so the
            // reader fills a default when the description is missing.
            Assert.Null(read[2].ErrorType);
            Assert.Equal("N/A", read[2].ErrorDescription);
            // Runs over the two written messages only, so the trailing empty row is skipped;
            // reference values are left out of the loop because the second message has none.
            for (var i = 0; i < messages.Count; i++)
            {
                Assert.Equal("report.zip", read[i].FileName);
                Assert.Equal(messages[i].TransactionType, read[i].TransactionType);
                Assert.Equal(messages[i].ErrorType, read[i].ErrorType);
                Assert.Equal(messages[i].ValidationRuleId, read[i].ValidationRuleId);
                Assert.Equal(messages[i].OwnerObjectName, read[i].OwnerObjectName);
                Assert.Equal(messages[i].OwnerObjectPropertyName, read[i].OwnerObjectPropertyName);
                Assert.Equal(messages[i].OwnerObjectPropertyValue, read[i].OwnerObjectPropertyValue);
                Assert.Equal(messages[i].ErrorDescription, read[i].ErrorDescription);
            }
            Assert.Equal("CLM \"1\"", read[0].ReferenceObjectPropertyValue);
            // With reference data present the additional-reference column is left out.
            Assert.Null(read[0].AdditionalReference);
        }
    }
}
