/*
 * Tests the validation report window using three upload validation errors spread over two files.
 * It opens ValidationReportForm in Csv mode with a report folder made for this instance, then
 * through FormStep sequences reads the file list and the grid rows. It switches the selected file,
 * saves reports and accepts every save dialog and message box. The folder is deleted in Dispose,
 * so the file counts see only this test's reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galvelin.Connect;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Tests.CommonUI;
using Xunit;

namespace Galvelin.Tests.ConnectivityUI
{
    /// <summary>
    /// The validation report window as MainView opens it (J7): ValidationReportForm hosting the view,
    /// ValidationReportPresenter and ValidationReportManager.
    /// </summary>
    [Collection(DialogDriver.Collection)]
    public class ValidationReportFormTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, which keeps the folder name unique
        /// for each instance.
        /// </summary>
        private readonly string _reportFolder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));

        public ValidationReportFormTests()
        {
            Directory.CreateDirectory(_reportFolder);
        }

        public void Dispose()
        {
            Directory.Delete(_reportFolder, true);
        }

        /// <summary>
        /// Only the file, rule id and description vary; every error is a Claim.Submission error on
        /// Claim.Net with the value "-1".
        /// </summary>
        private static UploadValidationErrorMessage Error(string fileName, string ruleId, string description)
        {
            return new UploadValidationErrorMessage
            {
                FileName = fileName,
                TransactionType = "Claim.Submission",
                ErrorType = "Error",
                ValidationRuleId = ruleId,
                OwnerObjectName = "Claim",
                OwnerObjectPropertyName = "Net",
                OwnerObjectPropertyValue = "-1",
                ErrorDescription = description
            };
        }

        /// <summary>
        /// Asks the GridView for row 0, 1, 2, … and stops at the first null, using the list's count
        /// as the next index; with three rows shown, GetRow(3) returns null and three rows come
        /// back. It therefore returns the rows the current file selection shows.
        /// </summary>
        internal static IList<ValidationErrorMessageViewModel> Rows(Form form)
        {
            var view = (GridView)form.Find<GridControl>("gridValidationReports").MainView;
            var rows = new List<ValidationErrorMessageViewModel>();
            for (var row = view.GetRow(0); row != null; row = view.GetRow(rows.Count))
                rows.Add((ValidationErrorMessageViewModel)row);
            return rows;
        }

        [Fact]
        public void ShowsTheSelectedFilesErrorsAndSavesOneCsvReportPerFile()
        {
            // The first file comes with its folder, as the generated files do.
            var errors = new List<UploadValidationErrorMessage>
            {
                Error("/data/in/claims-march.xlsx", "101", "Net must not be negative"),
                Error("/data/in/claims-march.xlsx", "102", "Gross must not be negative"),
                Error("claims-april.xlsx", "205", "Payer is unknown")
            };
            string[] fileNames = null;
            IList<ValidationErrorMessageViewModel> all = null, april = null;
            string singleSaveCaption = null;

            FormScript.Run(() =>
                {
                    // The fourth argument is passed as null and the reports are written to the
                    // temporary folder.
                    using (var form = new ValidationReportForm(PostOfficeEnvironmentTypeEnum.Csv, errors, null, _reportFolder, SystemIcons.Information))
                        return form.ShowDialog();
                },
                new FormStep(() => FormScript.Shown("ValidationReportForm") != null, () =>
                {
                    var form = FormScript.Shown("ValidationReportForm");
                    var files = form.Find<ComboBox>("cbFileNames");
                    // The first entry is "All files", followed by each file in order of first
                    // appearance, shown by bare name without its folder.
                    fileNames = files.Items.Cast<string>().ToArray();
                    all = Rows(form);
                    // Index 2 is claims-april.xlsx; index 0 goes back to "All files" before
                    // saving, and that save writes one CSV per file.
                    files.SelectedIndex = 2;
                    april = Rows(form);
                    files.SelectedIndex = 0;
                    form.ClickLink("linkSaveReport");
                }),
                new FormStep(() => FormScript.Shown("DialogForm") != null, () => FormScript.Shown("DialogForm").Accept()),
                new FormStep(() => FormScript.Shown("MessageBoxForm") != null, () => FormScript.Shown("MessageBoxForm").Accept()),
                // Then the first file alone: its report is found by the bare name the list shows.
                new FormStep(() => FormScript.Shown("MessageBoxForm") == null, () =>
                {
                    var form = FormScript.Shown("ValidationReportForm");
                    // Index 1 is claims-march.xlsx. Its report already exists from the first save,
                    // so this save creates "ValidationReport_claims-march.xlsx (2).csv", checked
                    // at the end.
                    form.Find<ComboBox>("cbFileNames").SelectedIndex = 1;
                    form.ClickLink("linkSaveReport");
                }),
                new FormStep(() => FormScript.Shown("DialogForm") != null, () => FormScript.Shown("DialogForm").Accept()),
                new FormStep(() => FormScript.Shown("MessageBoxForm") != null, () =>
                {
                    singleSaveCaption = FormScript.Shown("MessageBoxForm").Text;
                    FormScript.Shown("MessageBoxForm").Accept();
                }),
                new FormStep(() => FormScript.Shown("MessageBoxForm") == null, () => FormScript.Shown("ValidationReportForm").ClickLink("linkClose")));

            Assert.Equal(new[] { "All files", "claims-march.xlsx", "claims-april.xlsx" }, fileNames);
            Assert.Equal(3, all.Count);
            Assert.Equal("205", Assert.Single(april).ValidationRuleId?.ToString());

            var march = File.ReadAllLines(Path.Combine(_reportFolder, "ValidationReport_claims-march.xlsx.csv"));
            // The march report has three non-empty lines, two of which must be its two errors.
            Assert.Equal(3, march.Count(x => x.Length > 0));
            Assert.Contains(march, x => x.Contains("Net must not be negative"));
            Assert.Contains(march, x => x.Contains("Gross must not be negative"));
            var aprilReport = File.ReadAllText(Path.Combine(_reportFolder, "ValidationReport_claims-april.xlsx.csv"));
            Assert.Contains("Payer is unknown", aprilReport);
            Assert.DoesNotContain("negative", aprilReport);
            Assert.Equal("Information", singleSaveCaption);
            Assert.Equal(march, File.ReadAllLines(Path.Combine(_reportFolder, "ValidationReport_claims-march.xlsx (2).csv")));
            // Three files in all: the march and april reports from the "All files" save, plus the
            // second march copy.
            Assert.Equal(3, Directory.GetFiles(_reportFolder).Length);
        }
    }
}
