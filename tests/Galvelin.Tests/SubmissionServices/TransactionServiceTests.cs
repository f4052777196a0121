/*
 * Workbooks are copied from a data/Submission folder, found by walking up from the test's base
 * directory, into a per-test temp folder. Each test builds the service from a licence double
 * listing sender ids, selects the file as the presenter does, and awaits Generate. It then asserts
 * on the service's Exception, its verification and validation repositories, and the zipped XML in
 * the output folder. Several tests edit their copy with GemBox and save it before selecting it, so
 * recognition and generation read the edited cells. The KSA test changes a static application
 * setting and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Services;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;
using Galvelin.Submission.Services.Transactions;
using Galvelin.Submission.Services.Transactions.Split;
using Galvelin.Submission.UI.PostOfficeLogins;
using Galvelin.Connectivity.Core.Connectors;
using Xunit;

namespace Galvelin.Tests.SubmissionServices
{
    /// <summary>
    /// A workbook taken through TransactionService as MainPresenter drives it: the file is chosen
    /// (last folder remembered, output folder named, workbook recognised), the output folder is
    /// cleared and the generation runs; the service is built behind the licence gate from this
    /// test's own licence.
    /// </summary>
    public class TransactionServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder, which
        /// Dispose deletes along with its contents.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "submission-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The test's FileFolderService is shared by SelectExcelFile and Generate; CreateService
        /// gives the service its own instance.
        /// </summary>
        private readonly FileFolderService _fileFolderService = new FileFolderService();

        public TransactionServiceTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task DohClaimSubmissionIsRecognisedAndGeneratedIntoOneZip()
        {
            // With only ALLMIGHTY listed, the workbook's sender MF1001 is still accepted, unlike
            // MF2002 in SenderMissingFromTheLicenceStopsTheRun.
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");

            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);
            Assert.Equal(OrganizationType.Doh, pattern.PostOfficeType);
            Assert.Equal(SubTransactionTypeEnum.DohClaimSubmission, pattern.TransactionType);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            Assert.Empty(service.VerificationErrors.Errors);
            // If validation fails, the assertion message lists every error description, one per
            // line.
            Assert.False(service.ValidationErrors.IsErrorsPresent, string.Join("\n", service.ValidationErrors.Errors.Select(x => x.ErrorDescription)));
            var file = Assert.Single(Directory.GetFiles(outputDirectory));
            // The expected name joins the sender, the receiver and the current year and month in
            // yyyy-MM form.
            Assert.Equal($"Claim Submission from MF1001 to A001 for {DateTime.Now:yyyy-MM}.zip", Path.GetFileName(file));
            using (var zip = ZipFile.OpenRead(file))
            {
                var entry = Assert.Single(zip.Entries);
                // The zip's only entry has the zip's name with .xml in place of .zip.
                Assert.Equal(Path.ChangeExtension(Path.GetFileName(file), ".xml"), entry.Name);
                XDocument xml;
                using (var stream = entry.Open()) xml = XDocument.Load(stream);
                Assert.Equal("MF1001", xml.Root.Element("Header").Element("SenderID").Value);
                Assert.Equal(new[] { "CL-1", "CL-2" }, xml.Root.Elements("Claim").Select(x => x.Element("ID").Value));
                Assert.Equal("99214", xml.Root.Elements("Claim").Last().Element("Activity").Element("Code").Value);
            }

            // One summary row per claim, with claimed amounts 120.5 and 80 in the order the claims
            // appear in the XML.
            var summary = Assert.IsType<List<TableItemSummaryCs>>(service.GenerateSummaryTable());
            Assert.Equal(2, summary.Count);
            Assert.Equal(new decimal?[] { 120.5m, 80m }, summary.Select(x => x.ClaimedAmount));
        }

        [Fact]
        public async Task MissingMandatoryColumnIsAVerificationErrorAndNothingIsWritten()
        {
            // The licence lists the workbook's own sender, so any failure here comes from the
            // missing column, not the licence.
            var service = CreateService("MF1001");
            var excelFile = CopyWorkbook("DohClaimSubmissionWithoutActivityCode.xlsx");
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            var error = Assert.Single(service.VerificationErrors.Errors);
            Assert.Equal("Activities", error.Worksheet);
            Assert.Equal("Activity Code", error.Column);
            Assert.Equal(0, service.TransactionsCount);
            // Generate removed the output folder before running, and a run stopped by verification
            // never creates it again.
            Assert.False(Directory.Exists(outputDirectory));
        }

        [Fact]
        public async Task SenderMissingFromTheLicenceStopsTheRun()
        {
            var service = CreateService("MF2002");
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.IsType<Galvelin.Submission.Exceptions.SubmissionException>(service.Exception);
            // The message quotes the sender id read from the workbook, not the licensed id.
            Assert.Equal("Your Excel file has Sender ID = 'MF1001' that is not licensed for this copy of Galvelin Submission.", service.Exception.Message);
            Assert.False(Directory.Exists(outputDirectory));
        }

        [Fact]
        public async Task KsaEncounterWorkbookKeepsItsWholeNumbersInTheGeneratedXml()
        {
            // The KSA build of the program (its IsKsaVersion setting) recognises KSA workbooks.
            var settings = (ApplicationSettingsBase)typeof(AppSettings).Assembly.GetType("Galvelin.Submission.AppSettings.Settings").GetProperty("Default").GetValue(null);
            // The old value is saved because Settings.Default is one object for the whole process.
            var isKsaVersion = settings["IsKsaVersion"];
            settings["IsKsaVersion"] = true;
            // The service is created only after the flag is set.
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("KsaEncounterSubmission.xlsx");
            string outputDirectory;
            try
            {
                var pattern = SelectExcelFile(service, excelFile, out outputDirectory);
                Assert.Equal(SubTransactionTypeEnum.KsaEncounterSubmission, pattern.TransactionType);

                await Generate(service, excelFile, outputDirectory, pattern);
            }
            finally
            {
                // Restoring in finally keeps later tests from seeing the KSA build even when
                // recognition or generation throws; the assertions below read output already
                // written.
                settings["IsKsaVersion"] = isKsaVersion;
            }

            Assert.Null(service.Exception);
            var xml = ReadSingleXml(outputDirectory);
            var encounter = xml.Root.Element("Encounter");
            // The exact text is compared, so a whole number written with a decimal part would
            // fail.
            Assert.Equal("3200", encounter.Element("AdmissionWeight").Value);
            Assert.Equal("2", encounter.Element("Activity").Element("Quantity").Value);
        }

        [Fact]
        public async Task WorkbookWithAnEmptyFillInItsStylesIsRecognisedAndGenerated()
        {
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("DohClaimSubmissionEmptyFill.xlsx");
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);
            Assert.Equal(SubTransactionTypeEnum.DohClaimSubmission, pattern.TransactionType);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            Assert.Equal(new[] { "CL-1", "CL-2" }, ReadSingleXml(outputDirectory).Root.Elements("Claim").Select(x => x.Element("ID").Value));
        }

        [Fact]
        public async Task ValidationReportRowOfADohClaimFileNamesItsTransactionType()
        {
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");
            var workbook = GemBox.Spreadsheet.ExcelFile.Load(excelFile);
            var claims = workbook.Worksheets["Claims"];
            // Row index 2 is the second claim, since row 0 holds the headers; the Patient ID cell
            // is found by header through WorksheetColumnMap and blanked, and every resulting
            // validation error must name the claim-submission transaction type.
            claims.Rows[2].SetCellValue(null, new WorksheetColumnMap(claims), "Patient ID");
            workbook.Save(excelFile, GemBox.Spreadsheet.SaveOptions.XlsxDefault);
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            Assert.NotEmpty(service.ValidationErrors.Errors);
            Assert.All(service.ValidationErrors.Errors, x => Assert.Equal("Claim submission", x.TransactionType));
        }

        [Fact]
        public async Task EncounterTypesWrittenWithAHyphenKeepTheirCodesInTheGeneratedXml()
        {
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");
            var workbook = GemBox.Spreadsheet.ExcelFile.Load(excelFile);
            var claims = workbook.Worksheets["Claims"];
            // Columns 11 and 12 get new headers in row 0 and hyphenated descriptions in row 1, the
            // first claim; the XML must carry the codes 8 and 7 for them.
            claims.Cells[0, 11].Value = "Encounter Start Type";
            claims.Cells[1, 11].Value = "Transfer Admission From Non-Acute Care";
            claims.Cells[0, 12].Value = "Encounter End Type";
            claims.Cells[1, 12].Value = "Discharge Transfer To Non-Acute Care";
            workbook.Save(excelFile, GemBox.Spreadsheet.SaveOptions.XlsxDefault);
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            var encounter = ReadSingleXml(outputDirectory).Root.Element("Claim").Element("Encounter");
            Assert.Equal("8", (string)encounter.Element("StartType"));
            Assert.Equal("7", (string)encounter.Element("EndType"));
        }

        [Fact]
        public async Task PersonRegisterWithContractStartDatesButNoPackageNameColumnKeepsItsContracts()
        {
            var service = CreateService("ALLMIGHTY");
            var excelFile = CopyWorkbook("DohPersonRegister.xlsx");
            var workbook = GemBox.Spreadsheet.ExcelFile.Load(excelFile);
            var persons = workbook.Worksheets[0];
            // A Start Date column is added at index 13 with a value only for the first person; the
            // second person must then have no Contract element at all.
            persons.Cells[0, 13].Value = "Start Date";
            persons.Cells[1, 13].Value = "01/02/2026";
            workbook.Save(excelFile, GemBox.Spreadsheet.SaveOptions.XlsxDefault);
            var pattern = SelectExcelFile(service, excelFile, out var outputDirectory);

            await Generate(service, excelFile, outputDirectory, pattern);

            Assert.Null(service.Exception);
            var members = ReadSingleXml(outputDirectory).Root.Elements("Person").Select(x => x.Element("Member")).ToList();
            Assert.Equal("01/02/2026", (string)members[0].Element("Contract").Element("StartDate"));
            Assert.Null(members[1].Element("Contract"));
        }

        private static XDocument ReadSingleXml(string outputDirectory)
        {
            // Assert.Single requires exactly one zip holding exactly one entry; the document is
            // loaded fully before the streams are disposed.
            using (var zip = ZipFile.OpenRead(Assert.Single(Directory.GetFiles(outputDirectory))))
            using (var stream = Assert.Single(zip.Entries).Open())
                return XDocument.Load(stream);
        }

        private static TransactionService CreateService(params string[] organizationLicenses)
        {
            // The same double is given to the service and to LicenseValidationService, so both
            // check the same list of sender ids.
            ILicenseService licenseService = new LicenseServiceDouble(organizationLicenses);
            var validationErrors = new ValidationErrorsRepository();
            // The personal profile service shares validationErrors with the service, so errors it
            // records show up in service.ValidationErrors.
            var personalProfileService = new DohPersonalProfileService(new PersonalProfileConnectorBuilder().BuildWithCustomConnectivitySettings(
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings), validationErrors);
            return new TransactionService(new TransactionFactory(), new FilePattens(), new ExcelFileManager(), new FileFolderService(),
                licenseService, new LicenseValidationService(licenseService), personalProfileService, new TransactionSplitter(), new ValidationService(),
                new AppSettings(), new VerificationErrorsRepository(), validationErrors);
        }

        // MainPresenter.SelectExcelFileHandler and LoadFile.
        private BaseFilePattern SelectExcelFile(TransactionService service, string excelFile, out string outputDirectory)
        {
            _fileFolderService.RememberLastOpenedDirectory(excelFile);
            // The output folder is derived from the workbook's path; the tests later read from it
            // or check that it is absent.
            outputDirectory = _fileFolderService.GetOutputDirectory(excelFile);
            return service.LoadExcelFile(excelFile);
        }

        // MainPresenter.BeginGenerateHandler; Completed has fired when the task ends.
        private Task Generate(TransactionService service, string excelFile, string outputDirectory, BaseFilePattern pattern)
        {
            // Removing the folder first is what lets a stopped run be detected by the folder not
            // existing afterwards.
            _fileFolderService.RemoveOutputDirectory(outputDirectory);
            return service.Generate(excelFile, pattern.PostOfficeType, pattern.TransactionType);
        }

        private string CopyWorkbook(string name)
        {
            var dataFolder = AppDomain.CurrentDomain.BaseDirectory;
            // Each pass moves up one directory; if no ancestor has data/Submission,
            // GetDirectoryName eventually returns null and Path.Combine throws
            // ArgumentNullException.
            while (!Directory.Exists(Path.Combine(dataFolder, "data", "Submission")))
            {
                dataFolder = Path.GetDirectoryName(dataFolder);
            }

            var excelFile = Path.Combine(_folder, name);
            // The copy does not overwrite, so copying the same workbook twice in one test would
            // throw IOException.
            File.Copy(Path.Combine(dataFolder, "data", "Submission", name), excelFile);
            return excelFile;
        }

        private sealed class LicenseServiceDouble : ILicenseService
        {
            public LicenseServiceDouble(IList<string> organizationLicenses)
            {
                OrganizationLicenses = organizationLicenses;
            }

            /// <summary>
            /// Trial is off and ValidateLicense always passes, so only OrganizationLicenses decides
            /// what the service may generate.
            /// </summary>
            public bool IsTrial => false;
            public IList<string> OrganizationLicenses { get; }
            /// <summary>
            /// True only when the list holds PF2761, which none of these tests pass.
            /// </summary>
            public bool IsPrirotia => OrganizationLicenses.Contains("PF2761");

            public void InitializeValidationLicenseService(Action settingsAction) { }
            public bool ValidateLicense() => true;
            public void ReadLicenseProxySettings() { }
            public void Dispose() { }
        }
    }
}
