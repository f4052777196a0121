/*
 * Drives the program's real windows end to end under Mono WinForms. Most tests start Program.Run
 * with a LicenseServiceDouble whose organisation licences decide what the window offers, then
 * script the open forms through DialogDriver or FormScript steps that wait for a named form and
 * act on it. The tests share several things: the static Settings.Default object, of which the
 * constructor saves five settings and Dispose restores them; a temp folder holding copied
 * workbooks and the Output folder; the FalconStandIn code-set server; PostOfficeServer SOAP
 * servers on free loopback ports; and, for PRIROTIA screens, a MariaDB database driven through the
 * mysql command-line client. Continuations of UI work reach the form only after
 * FormSynchronizationContext is set on its thread, and a database test must call
 * UsePrirotiaDatabase before RunPrirotiaScreen.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Common.UI.WinForms.Controls;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Submission;
using Galvelin.Submission.Entities;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.Services;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.UI.Forms;
using Galvelin.Submission.UI.PostOfficeLogins;
using Galvelin.Tests.CommonUI;
using Galvelin.Tests.Falcon;
using Falcon;
using Galvelin.Tests.ConnectivityUI;
using GemBox.Spreadsheet;
using MySql.Data.MySqlClient;
using Xunit;

namespace Galvelin.Tests.MainWindow
{
    /// <summary>
    /// The main window as the start builds it behind the licence gate (Program.Run), handed this
    /// test's own licence.
    /// </summary>
    [Collection(DialogDriver.Collection)]
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance for the copied workbooks; the asserts look for generated
        /// files in its Output subfolder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "main-window-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationSettingsBase _settings;
        private readonly Dictionary<string, object> _savedSettings = new Dictionary<string, object>();
        /// <summary>
        /// Stays null unless UsePrirotiaDatabase ran; Dispose uses this to decide whether there is
        /// a database to drop.
        /// </summary>
        private string _database;

        // The codes update each window starts asks a Falcon stand-in that holds no code sets, so it
        // ends at once with no updates; at a closed port its retries would wait for minutes on
        // pool threads after the window has closed, starving the later tests.
        private static readonly string FalconUrl = new FalconStandIn().Start();

        public MainWindowTests()
        {
            Directory.CreateDirectory(_folder);
            // The program's internal Settings type is reached by name, and its static Default
            // property is read with a null target. This is the same object the windows read, so
            // values written here are seen by them.
            _settings = (ApplicationSettingsBase)typeof(SettingsService).Assembly
                .GetType("Galvelin.Submission.AppSettings.Settings")
                .GetProperty("Default").GetValue(null);
            // Dispose restores only these five settings, so a test that changes any other setting
            // leaves it changed.
            foreach (var name in new[] { "FalconWebServiceUrl", "VatTrn", "MaxTransactionRecordsCount", "LastOpenFolder", "UpdatePersonRegisterDetails" })
                _savedSettings[name] = _settings[name];
            _settings["FalconWebServiceUrl"] = FalconUrl;
        }

        public void Dispose()
        {
            foreach (var setting in _savedSettings)
                _settings[setting.Key] = setting.Value;
            // Saving writes the restored values back to the settings file, because several tests
            // save or reload through that file.
            _settings.Save();
            Directory.Delete(_folder, true);
            if (_database == null)
                return;
            // The connection string is removed before the database is dropped, so a later test
            // does not find an entry pointing at a missing database.
            ConfigurationManager.ConnectionStrings.Remove("HealthFortressDbConnectionString");
            Mysql($"DROP DATABASE {_database};");
        }

        /// <summary>
        /// One window takes the whole job: the lists the licence offers, a DOH claim workbook
        /// dropped on it, Generate.
        /// </summary>
        [Fact]
        public void MainWindowRecognisesAndGeneratesADohClaimWorkbook()
        {
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");
            string successMessage = null;

            // The first lambda starts the program and returns when its main window closes. The
            // action is handed the form named MainForm, and the form.Close at its end lets Run
            // return.
            DialogDriver.Run(() => RunProgram(new LicenseServiceDouble("ALLMIGHTY")), nameof(MainForm), form =>
            {
                // Mono's WindowsFormsSynchronizationContext posts to the first UI thread of the
                // process, which is another test's; the generation's continuation comes here.
                SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
                Assert.Equal("Galvelin Submission", form.Text);
                // The ALLMIGHTY licence gives exactly these two Tools items. A PF2761 licence, as
                // used by RunPrirotiaScreen, adds the PRIROTIA screens to the same menu.
                var tools = (ToolStripMenuItem)form.MainMenuStrip.Items["menuTools"];
                Assert.Equal(new[] { "menuPostOfficeLogin", "menuSettings" },
                    tools.DropDownItems.Cast<ToolStripItem>().Select(x => x.Name));
                var rules = form.Find<ComboBox>("ComboBoxValidationRules");
                Assert.Equal(new[] { "DOH", "OBTATIA" }, rules.Items.Cast<ComboBoxPostOfficeTypeItem>().Select(x => x.Name));
                // The empty name is the first entry of the transaction type list, ahead of the
                // three types.
                Assert.Equal(new[] { "", "Claim.Submission", "Remittance.Advice", "Person.Register" },
                    form.Find<ComboBox>("comboBoxTransactionType").Items.Cast<ComboBoxTransactionTypeItem>().Select(x => x.Name));

                successMessage = DropAndGenerate(form, excelFile);

                // The summary grid is bound to a plain List of TableItemSummaryCs, one per
                // generated claim, in workbook order.
                var summary = Assert.IsType<List<TableItemSummaryCs>>(form.Find<GridControl>("gridSummary").DataSource);
                Assert.Equal(new[] { "CL-1", "CL-2" }, summary.Select(x => x.ClaimId));
                Assert.NotNull(form.Find<GridControl>("gridFiles").DataSource);
                Assert.True(form.Find<Button>("buttonUpload").Visible);
                Assert.True(form.Find<LinkLabel>("linkOpenOutputFolder").Visible);
                form.Close();
            });

            Assert.StartsWith("Claim.Submission transaction is generated successfully.", successMessage);
            // Exactly one file in Output means the two claims went into a single transaction file.
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "Output")));
        }

        /// <summary>
        /// A DOH Person.Register generated with "update person register details" on, its persons
        /// checked with the personal profile of the post-office stand-in, which a custom test
        /// environment login saved as the login dialog saves it names.
        /// </summary>
        [Fact]
        public void PersonRegisterTakesThePersonalProfileOfKnownPersonsAndReportsAnUnknownOne()
        {
            var excelFile = CopyWorkbook("DohPersonRegister.xlsx");
            // This is one of the five settings Dispose restores.
            _settings["UpdatePersonRegisterDetails"] = true;
            var logins = GlobalSettings.ConnectivitySettingsRepository;
            // The login's ResourceUrl is set only after the server starts, because the port is not
            // known before then.
            var login = new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "payer", "secret").SetLicenses("A001");
            string question = null;
            IList<ValidationErrorMessageViewModel> errors = null;

            // GetClosedPort supplies a free port for the SOAP server to listen on.
            using (var server = new PostOfficeServer.SoapServer(GetClosedPort()))
            {
                server.Register(PostOfficeServer.DohPostOffice.Path, new PostOfficeServer.DohPostOffice(new PostOfficeServer.PostOfficeStore()));
                server.Register(PostOfficeServer.PersonalProfileService.Path, new PostOfficeServer.PersonalProfileService(PostOfficeServer.PersonalProfileService.DefaultDataFile));
                server.Start();
                login.ResourceUrl = server.Url + PostOfficeServer.DohPostOffice.Path;
                login.PersonalProfile = new PersonalProfileSettings { Login = "pp-user", Password = "pp-secret" };
                logins.ConnectivitySettings.LoginsSettings.Add(login);
                // The login is saved to the repository so the program finds it when it loads
                // logins. The finally block removes it and saves again so it does not stay for
                // later runs.
                logins.SaveToRepository();
                try
                {
                    DialogDriver.Run(() => RunProgram(new LicenseServiceDouble("ALLMIGHTY")), nameof(MainForm), form =>
                    {
                        SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
                        // OnDragDrop is protected, so it is invoked by reflection with a FileDrop
                        // payload, as a real drop would deliver it.
                        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(form.Find<Submission.UI.Views.MainView>("MainView"), new object[] { DropOf(excelFile) });
                        Assert.Equal("Person.Register", ((ComboBoxTransactionTypeItem)form.Find<ComboBox>("comboBoxTransactionType").SelectedItem).Name);

                        // The question on the validation errors is answered Yes and the report read and closed.
                        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                        {
                            // A WinForms timer ticks on the UI thread, even while the generation's
                            // modal dialogs run their own message loops, so this handler can
                            // answer them. Each tick clicks Yes on a message dialog (or OK when no
                            // Yes button is shown) and keeps its text. Once the validation report
                            // is visible, it stops the timer, copies the report's rows and closes
                            // the report.
                            timer.Tick += (sender, e) =>
                            {
                                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "MessageDialogForm");
                                var report = Application.OpenForms.OfType<ValidationReportForm>().FirstOrDefault(x => x.Visible);
                                if (dialog != null)
                                {
                                    question = dialog.Find<Label>("lblMessage").Text;
                                    dialog.Find<Button>(dialog.Find<Button>("buttonYes").Visible ? "buttonYes" : "buttonOk").PerformClick();
                                }
                                else if (report != null)
                                {
                                    timer.Stop();
                                    var view = (GridView)report.Find<GridControl>("gridValidationReports").MainView;
                                    errors = new List<ValidationErrorMessageViewModel>();
                                    // Rows are read by index until GetRow returns null. For a
                                    // single error, row 0 is added, and GetRow(1) then gives null,
                                    // which ends the loop.
                                    for (var row = view.GetRow(0); row != null; row = view.GetRow(errors.Count))
                                        errors.Add((ValidationErrorMessageViewModel)row);
                                    report.Close();
                                }
                            };
                            timer.Start();
                            // The timer starts before the click, because PerformClick does not
                            // return until the generation and its dialogs are done.
                            form.Find<Button>("buttonGenerate").PerformClick();
                        }

                        form.Close();
                    });
                }
                finally
                {
                    logins.ConnectivitySettings.LoginsSettings.Remove(login);
                    logins.SaveToRepository();
                }
            }

            // question holds the last message dialog's text. Here that is the question about
            // validation errors, which was answered Yes so that generation went ahead despite
            // them.
            Assert.StartsWith("Validation errors are found", question);
            var error = Assert.Single(errors);
            Assert.Contains("No data found", error.ErrorDescription);
            Assert.Contains("784-1999-9999999-9", error.ErrorDescription);
            XDocument register;
            // The output is a zip with one entry, and that entry holds the register XML.
            using (var zip = ZipFile.OpenRead(Assert.Single(Directory.GetFiles(Path.Combine(_folder, "Output")))))
            using (var stream = Assert.Single(zip.Entries).Open())
                register = XDocument.Load(stream);
            // A Person element missing one of the six children casts to a null string and joins as
            // empty text. That is why the unknown person's line starts with a space and has double
            // spaces where its numbers and middle names would be.
            Assert.Equal(new[] { "1000001 Ahmed Khalid Al Mansoori خالد 784", "1000002 Sara Omar Haddad عمر 400", " Nobody  Known  784" },
                register.Root.Elements("Person").Select(x => string.Join(" ", new[] { "UnifiedNumber", "FirstNameEn", "MiddleNameEn", "LastNameEn", "MiddleNameAr", "NationalityCode" }.Select(n => (string)x.Element(n)))));
        }

        [Fact]
        public void PrirotiaWorkbookGeneratesASchemaCleanFileAndItsBacklogReport()
        {
            var excelFile = CopyWorkbook("DohPrirotiaClaims.xlsx");
            string successMessage = null;

            // The licence check looks the sender and payer up in Falcon's code sets (one update
            // each: Mono's service client fails parallel first calls).
            FalconStandIn.FillCodeSets(new[] { CodeTypeEnum.PayerLicense }, "DC8.json");
            FalconStandIn.FillCodeSets(new[] { CodeTypeEnum.TpaLicense }, "DC12.json");
            FalconStandIn.FillCodeSets(new[] { CodeTypeEnum.FacilityLicensesDoh }, "DC10.json");
            // PF2761 makes IsPrirotia true. The other two licences are the sender and payer that
            // the licence check looks up in the code sets filled above.
            DialogDriver.Run(() => RunProgram(new LicenseServiceDouble("PF2761", "MF100", "A001")), nameof(MainForm), form =>
            {
                SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
                successMessage = DropAndGenerate(form, excelFile);

                // The two rows of one patient's visit are merged into one claim.
                var summary = Assert.IsType<List<TableItemSummaryCs>>(form.Find<GridControl>("gridSummary").DataSource);
                // 65 and 20 are the claimed amounts of the two claims after the merge; together
                // they make the 85 in the backlog report below.
                Assert.Equal(new decimal?[] { 65, 20 }, summary.Select(x => x.ClaimedAmount));
                form.Close();
            });

            Assert.StartsWith("Claim.Submission transaction is generated successfully.", successMessage);
            var output = Path.Combine(_folder, "Output");
            using (var zip = ZipFile.OpenRead(Assert.Single(Directory.GetFiles(output, "*.zip"))))
            {
                var file = Assert.Single(zip.Entries);
                // A file named without "Incomplete" means generation wrote it as complete.
                Assert.DoesNotContain("Incomplete", file.Name);
                using (var reader = new StreamReader(file.Open()))
                    Assert.Equal(9, reader.ReadToEnd().Split(new[] { "<Type>Internal</Type>" }, StringSplitOptions.None).Length - 1);
            }
            var files = GemBox.Spreadsheet.ExcelFile.Load(Path.Combine(output, "E-claims Backlog Report.xlsx")).Worksheets["Generated Files"];
            Assert.Equal(new[] { 2.0, 85.0 }, new[] { files.Cells[1, 3].Value, files.Cells[1, 4].Value }.Select(Convert.ToDouble));
        }

        /// <summary>
        /// Dispensed vs Claimed for November writes one row per activity with its claimed and
        /// dispensed amount.
        /// </summary>
        [Fact]
        public void DispensedVsClaimedWritesItsReportForADateRange()
        {
            // The database and the code sets must exist before the screen opens and runs its first
            // query.
            UsePrirotiaDatabase();
            var report = Path.Combine(_folder, "Dispensed vs Claimed.xlsx");
            var messages = new List<string>();

            RunPrirotiaScreen("menuDispensedClaimedAmountsReport", "DispensedClaimedAmountsReportForm",
                new FormStep(() => FormScript.Shown("DispensedClaimedAmountsReportForm") != null, () =>
                {
                    var form = Screen("DispensedClaimedAmountsReportForm");
                    form.Find<DateEdit>("dtClaimCreationDateFrom").DateTime = new DateTime(2026, 11, 1);
                    // The end is 23:59:59 so that claims created on the last day of November fall
                    // inside the range.
                    form.Find<DateEdit>("dtClaimCreationDateTo").DateTime = new DateTime(2026, 11, 30, 23, 59, 59);
                    form.Press("buttonGenerateReport");
                }),
                ChooseFile(report),
                ReadMessage(messages),
                new FormStep(() => OnTop("DispensedClaimedAmountsReportForm") != null, () => FormScript.Shown("DispensedClaimedAmountsReportForm").Close()));

            Assert.Equal(new[] { "The claims were exported successfully." }, messages);
            var sheet = ExcelFile.Load(report).Worksheets["Dispensed vs Claimed"];
            var map = new WorksheetColumnMap(sheet);
            // The rows are sorted before comparing, because the report's row order is not part of
            // the check.
            Assert.Equal(new[] { "CL-1 40 45", "CL-2 30 28" }, ClaimRows(sheet, map)
                .Select(x => string.Join(" ", new[] { "Claim ID", "Claimed Amount", "Dispensed Amount" }.Select(column => x.GetCellValueAsString(map, column))))
                .OrderBy(x => x));
        }

        /// <summary>
        /// Find Claim Submission over PRIROTIA's database on MariaDB lists the claims created in
        /// November, not October's, and exports them with their validation messages; in the
        /// workbook CL-2 is cleared and CL-1's claimed code corrected to the dispensed one, and the
        /// import writes it to the database and drops CL-1's validation messages and transaction.
        /// </summary>
        [Fact]
        public void FindClaimSubmissionExportsClaimsAndImportsACorrectedOne()
        {
            UsePrirotiaDatabase();
            var workbook = Path.Combine(_folder, "Claims.xlsx");
            var messages = new List<string>();
            IList<string> listed = null, exported = null;
            string error = null;

            // Each step runs once its condition holds, in order. ClaimsListed returns null until
            // the grid is bound, so the second step waits for the search to finish.
            RunPrirotiaScreen("menuFindClaimSubmission", "FindClaimSubmissionForm",
                new FormStep(() => FormScript.Shown("FindClaimSubmissionForm") != null, () => SearchNovember(Screen("FindClaimSubmissionForm"))),
                new FormStep(() => ClaimsListed() != null, () =>
                {
                    listed = ClaimsListed();
                    Screen("FindClaimSubmissionForm").Press("buttonExport");
                }),
                ChooseFile(workbook),
                ReadMessage(messages),
                new FormStep(() => OnTop("FindClaimSubmissionForm") != null, () =>
                {
                    var file = ExcelFile.Load(workbook);
                    var claims = file.Worksheets["Claims"];
                    var map = new WorksheetColumnMap(claims);
                    var rows = ClaimRows(claims, map);
                    exported = rows.Select(x => x.GetCellValueAsString(map, "Claim ID")).ToList();
                    var errors = file.Worksheets["Validation Errors"];
                    // Rows[1] is the first row under the title row of the Validation Errors sheet.
                    error = errors.Rows[1].GetCellValueAsString(new WorksheetColumnMap(errors), "Message");
                    foreach (var row in rows)
                    {
                        // CL-2's row gets an empty Claim ID, and every other claim row (here
                        // CL-1's) gets the corrected code.
                        if (row.GetCellValueAsString(map, "Claim ID") == "CL-2")
                            row.SetCellValue(null, map, "Claim ID");
                        else
                            row.SetCellValue("B10-0001-00001-09", map, "Code");
                    }
                    // The edited workbook is saved over the exported file, and the import step
                    // then chooses that same path.
                    file.Save(workbook, GemBox.Spreadsheet.SaveOptions.XlsxDefault);
                    Screen("FindClaimSubmissionForm").Press("buttonImport");
                }),
                ChooseFile(workbook),
                ReadMessage(messages),
                new FormStep(() => OnTop("FindClaimSubmissionForm") != null, () => FormScript.Shown("FindClaimSubmissionForm").Close()));

            Assert.Equal(new[] { "CL-1", "CL-2" }, listed.OrderBy(x => x));
            Assert.Equal(new[] { "CL-1", "CL-2" }, exported.OrderBy(x => x));
            Assert.Equal("The claimed code differs from the dispensed code.", error);
            Assert.Equal(new[] { "The claims were exported successfully.", "The claims were imported successfully." }, messages);
            // The mysql client runs in batch mode without column names, so the single result row
            // is tab-separated: the activity's code, then the validation message count and the
            // transaction count, both of which must be 0.
            Assert.Equal("B10-0001-00001-09\t0\t0", Mysql("SELECT ActivityCode, (SELECT COUNT(*) FROM ValidationMessages), (SELECT COUNT(*) FROM Transactions) FROM Activity WHERE ActivityID = 'A-1'", _database).Trim());
        }

        /// <summary>
        /// The payer picker's search finds A001 in Falcon's payer code set; the claims search then
        /// keeps that payer's claims.
        /// </summary>
        [Fact]
        public void FindClaimSubmissionPayerSearchPicksAPayerFromTheFalconCodeSets()
        {
            UsePrirotiaDatabase();
            IList<string> claims = null;
            string payer = null;

            RunPrirotiaScreen("menuFindClaimSubmission", "FindClaimSubmissionForm",
                new FormStep(() => FormScript.Shown("FindClaimSubmissionForm") != null, () =>
                {
                    // The payer is searched by typing into the picker and pressing its search
                    // button; the first match is then selected in SearchInsuranceLicenseForm.
                    var picker = FormScript.Shown("FindClaimSubmissionForm").Find<SearchResultPickerControl>("pickerPayer");
                    picker.Text = "A001";
                    picker.Press("cmdOpenSearch");
                }),
                new FormStep(() => FormScript.Shown("SearchInsuranceLicenseForm") != null, () => FormScript.Shown("SearchInsuranceLicenseForm").Press("cmdSelect")),
                new FormStep(() => FormScript.Shown("SearchInsuranceLicenseForm") == null, () =>
                {
                    var form = Screen("FindClaimSubmissionForm");
                    payer = form.Find<SearchResultPickerControl>("pickerPayer").Text;
                    form.Press("buttonSearch");
                }),
                new FormStep(() => ClaimsListed() != null, () =>
                {
                    claims = ClaimsListed();
                    FormScript.Shown("FindClaimSubmissionForm").Close();
                }));

            // The picker shows the chosen code followed by its description from the payer code
            // set.
            Assert.Equal("A001 : Payer A001", payer);
            Assert.Equal(new[] { "CL-1", "CL-3" }, claims.OrderBy(x => x));
        }

        [Fact]
        public void SettingsFormSavesTheVatTrnAndTheMaximumRecordsCount()
        {
            DialogDriver.Run(() =>
            {
                // The lambda returns ShowDialog's result, which is what DialogDriver.Run waits on,
                // while the action fills and confirms the form.
                using (var settingsForm = new SettingsForm())
                    return settingsForm.ShowDialog();
            }, nameof(SettingsForm), form =>
            {
                form.Find<TextBox>("textBoxVatTrn").Text = "100123456700003";
                form.Find<TextBox>("textBoxMaxRecordCount").Text = "250";
                form.Find<Button>("buttonOk").PerformClick();
            });

            // Read back from the settings file.
            _settings.Reload();
            // Settings.Default was reloaded from the file just before, so both values checked here
            // are the persisted ones and not leftovers in memory.
            Assert.Equal("100123456700003", new SettingsService().VatTrn);
            Assert.Equal(250, _settings["MaxTransactionRecordsCount"]);
        }

        /// <summary>
        /// Tools > Post Office Login, add: the dialog's URI test passes for a custom-test-environment
        /// login pointed at the post-office stand-in, and the login is kept with its URL.
        /// </summary>
        [Fact]
        public void LoginDialogAcceptsACustomTestEnvironmentLoginAtThePostOfficeStandIn()
        {
            FalconStandIn.FillCodeSets(new[] { CodeTypeEnum.PayerLicense, CodeTypeEnum.TpaLicense }, "DC8.json", "DC12.json");
            using (var server = new PostOfficeServer.SoapServer(GetClosedPort()))
            {
                server.Register(PostOfficeServer.DohPostOffice.Path, new PostOfficeServer.DohPostOffice(new PostOfficeServer.PostOfficeStore()));
                server.Start();
                var uri = server.Url + PostOfficeServer.DohPostOffice.Path;

                // Run returns the lambda's value: the dialog's Login when it closed with OK,
                // otherwise null.
                var login = DialogDriver.Run(() =>
                {
                    using (var loginForm = new GMViewLogin(null))
                        return loginForm.ShowDialog() == DialogResult.OK ? loginForm.Login : null;
                }, nameof(GMViewLogin), form =>
                {
                    form.Find<ComboBox>("cbPostOfficeEnvironments").SelectedItem = PostOfficeEnvironmentTypeEnum.HaadSupportCustom.ToPostOfficeEnvironmentTypeAsString();
                    form.Find<TextBox>("txtLogin").Text = "provider";
                    form.Find<TextBox>("txtPassword").Text = "secret";
                    form.Find<TextBox>("txtCustomPostOfficeWebServiceUri").Text = uri;
                    form.Find<TextBox>("txtHealthAuthorityLicenses").Text = "MF1234";
                    form.Find<Button>("cmdOK").PerformClick();
                });

                // The null-conditional lets a dialog that did not close with OK fail as a mismatch
                // against the URI instead of throwing.
                Assert.Equal(uri, login?.ResourceUrl);
            }
        }

        /// <summary>
        /// Upload from the success dialog, the DOH claim workbook generated as two files of one
        /// claim each, through a custom-test-environment login to the post office stand-in.
        /// </summary>
        [Fact]
        public void UploadFromTheSuccessDialogSendsBothGeneratedFilesToThePostOffice()
        {
            var excelFile = CopyWorkbook("DohClaimSubmission.xlsx");
            // With at most one record per transaction, the two claims of the workbook are
            // generated as two files of one claim each.
            _settings["MaxTransactionRecordsCount"] = 1;
            var store = new PostOfficeServer.PostOfficeStore();
            // The account's credentials and licence match the login registered below, so the post
            // office accepts the upload.
            store.AddAccount("provider", "secret", new[] { "MF1001" });
            var logins = GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings;
            Form Shown(string name) => FormScript.Shown(name);

            using (var server = new PostOfficeServer.SoapServer(GetClosedPort()))
            {
                server.Register(PostOfficeServer.DohPostOffice.Path, new PostOfficeServer.DohPostOffice(store));
                server.Start();
                var login = new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "provider", "secret")
                    { ResourceUrl = server.Url + PostOfficeServer.DohPostOffice.Path }.SetLicenses("MF1001");
                logins.Add(login);
                try
                {
                    // FormScript.Run takes the start delegate and the steps. Each step waits for
                    // its condition and then acts: generate, open the upload from the success
                    // dialog, upload, confirm the message, and close the upload form once the
                    // message is gone.
                    FormScript.Run(() => RunProgram(new LicenseServiceDouble("ALLMIGHTY")),
                        new FormStep(() => Shown(nameof(MainForm)) != null, () =>
                        {
                            var form = Shown(nameof(MainForm));
                            SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
                            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(form.Find<Submission.UI.Views.MainView>("MainView"), new object[] { DropOf(excelFile) });
                            // The success dialog and the upload open while the generation ends.
                            form.Press("buttonGenerate");
                            form.Close();
                        }),
                        new FormStep(() => Shown(nameof(SuccessfulGenerationForm)) != null, () => Shown(nameof(SuccessfulGenerationForm)).Press("buttonUpload")),
                        new FormStep(() => Shown("UploadTransactionsForm") != null, () => Shown("UploadTransactionsForm").Press("btnUpload")),
                        new FormStep(() => Shown("MessageDialogForm") != null, () => Shown("MessageDialogForm").Press("buttonOk")),
                        new FormStep(() => Shown("MessageDialogForm") == null, () => Shown("UploadTransactionsForm").Press("btnClose")));
                }
                finally
                {
                    logins.Remove(login);
                }
            }

            // The store is searched directly with the same credentials used for the upload, to see
            // what the program sent.
            var sent = store.Search(store.Authenticate("provider", "secret"), new PostOfficeServer.SearchCriteria { Direction = 1 });
            // Two distinct names with one record each matches the MaxTransactionRecordsCount of 1
            // set above.
            Assert.Equal(2, sent.Select(x => x.Name).Distinct().Count());
            Assert.All(sent, x => Assert.Equal(1, x.RecordCount));
        }

        [Fact]
        public void ARefusedSettingsOkLeavesTheVatTrnAsItWasAfterALaterSave()
        {
            // The value saved before the test is kept to compare against after the refused OK.
            var vatTrn = new SettingsService().VatTrn;

            FormScript.Run(() =>
                {
                    using (var settingsForm = new SettingsForm())
                        return settingsForm.ShowDialog();
                },
                new FormStep(() => FormScript.Shown(nameof(SettingsForm)) != null, () =>
                {
                    var form = FormScript.Shown(nameof(SettingsForm));
                    form.Find<TextBox>("textBoxVatTrn").Text = "100999999900003";
                    // A non-numeric record count makes OK show a message instead of closing, and
                    // the form is then cancelled.
                    form.Find<TextBox>("textBoxMaxRecordCount").Text = "many";
                    form.Press("buttonOk");
                }),
                new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () => FormScript.Shown("MessageDialogForm").Press("buttonOk")),
                new FormStep(() => FormScript.Shown("MessageDialogForm") == null, () => FormScript.Shown(nameof(SettingsForm)).Press("buttonCancel")));

            // A later save of the program's settings, made for another setting.
            new Submission.AppSettings.AppSettings().Save();
            // Reload reads the file written by the save just before, so the assert sees whether
            // the refused VatTrn ended up persisted.
            _settings.Reload();
            Assert.Equal(vatTrn, new SettingsService().VatTrn);
        }

        /// <summary>
        /// The database for PRIROTIA's screens, made afresh on this machine's MariaDB with its user,
        /// as root over the server's socket: the schema the program ships and the test's claims. The code sets the screens look codes up in come
        /// from the Falcon stand-in.
        /// </summary>
        private void UsePrirotiaDatabase()
        {
            // The program's config names the database (README); Mono reads the config file once, so
            // the entry goes into the loaded section.
            var settings = new ConnectionStringSettings("HealthFortressDbConnectionString",
                "Server=127.0.0.1;Database=galvelin_tests;Uid=galvelin;Pwd=galvelin;SslMode=None", "MySql.Data.MySqlClient");
            // Removing before adding replaces an entry a previous test left in the loaded section.
            ConfigurationManager.ConnectionStrings.Remove(settings.Name);
            ConfigurationManager.ConnectionStrings.Add(settings);
            // The database name comes from the connection string, so Dispose drops the same
            // database the program used.
            _database = new MySqlConnectionStringBuilder(settings.ConnectionString).Database;
            CreateDatabase(_database);
            // The schema file shipped next to the test binaries is run first, then the test's
            // claims data, both in one client call against the new database.
            Mysql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HealthFortressDb.sql")) +
                  File.ReadAllText(Path.Combine(DataFolder(), "data", "Prirotia", "HealthFortressClaims.sql")), _database);
            // Each code set is filled with its own call, as in the PRIROTIA generation test.
            foreach (var codeSet in new Dictionary<CodeTypeEnum, string> { { CodeTypeEnum.PayerLicense, "DC8.json" }, { CodeTypeEnum.ClinicianLicensesDoh, "DC1.json" },
                         { CodeTypeEnum.DohTradeDrugCodes, "DC6.2.json" }, { CodeTypeEnum.Icd10Cm2015Codes, "DC4.3.json" } })
                FalconStandIn.FillCodeSets(new[] { codeSet.Key }, codeSet.Value);
        }

        /// <summary>
        /// An empty database on this machine's MariaDB, made afresh, that the tests' user may use.
        /// </summary>
        internal static void CreateDatabase(string database)
        {
            // DROP IF EXISTS and CREATE USER IF NOT EXISTS let the script run again on a machine
            // where an earlier run left the database or the user behind.
            Mysql($"DROP DATABASE IF EXISTS {database}; CREATE DATABASE {database}; " +
                  $"CREATE USER IF NOT EXISTS 'galvelin'@'127.0.0.1' IDENTIFIED BY 'galvelin'; GRANT ALL ON {database}.* TO 'galvelin'@'127.0.0.1';");
        }

        /// <summary>
        /// Runs the mysql client with the SQL on standard input and returns its standard output. -N
        /// drops column names and -B gives tab-separated rows. A null database runs the statements
        /// with no default database. A non-zero exit fails the test, with the client's error text
        /// as the message.
        /// </summary>
        internal static string Mysql(string sql, string database = null)
        {
            var info = new ProcessStartInfo("mysql", "-N -B" + (database == null ? "" : " " + database))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                // Closing standard input gives the client end of input, so it runs the statements
                // and exits.
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
                return output;
            }
        }

        /// <summary>
        /// The main window of a PRIROTIA licence, the Tools menu's screen opened and driven by the
        /// steps, which close it; the window is closed after.
        /// </summary>
        private static void RunPrirotiaScreen(string menuItem, string screen, params FormStep[] steps)
        {
            // Each control Mono builds (a file dialog, a wait form) would otherwise install Mono's
            // own context over the one Screen sets.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                // The steps are the menu click, then the caller's steps, then a final step that
                // closes the main window once the screen has gone. The program therefore exits
                // only after the caller's steps have closed the screen.
                FormScript.Run(() => RunProgram(new LicenseServiceDouble("PF2761")), new[]
                {
                    new FormStep(() => FormScript.Shown(nameof(MainForm)) != null, () =>
                    {
                        var form = FormScript.Shown(nameof(MainForm));
                        SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
                        ((ToolStripMenuItem)form.MainMenuStrip.Items["menuTools"]).DropDownItems[menuItem].PerformClick();
                    })
                }.Concat(steps).Concat(new[]
                {
                    new FormStep(() => FormScript.Shown(screen) == null, () => FormScript.Shown(nameof(MainForm)).Close())
                }).ToArray());
            }
            finally
            {
                // AutoInstall is switched back on in finally, even when a step throws, so later
                // tests get Mono's default behaviour.
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        /// <summary>
        /// The visible screen, made the target of the continuations its presenter schedules on the
        /// current context: Mono's WindowsFormsSynchronizationContext posts to the process's first
        /// UI thread, another test's.
        /// </summary>
        private static Form Screen(string name)
        {
            var form = FormScript.Shown(name);
            SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(form));
            return form;
        }

        /// <summary>The screen when no dialog or wait form is open over it, or null.</summary>
        private static Form OnTop(string name)
        {
            // OpenForms lists forms in the order they opened, so the last one is the most recent.
            // The named screen is returned only if it is that form and is visible.
            var form = Application.OpenForms.Cast<Form>().LastOrDefault();
            return form != null && form.GetType().Name == name && form.Visible ? form : null;
        }

        private static void SearchNovember(Form form)
        {
            foreach (var date in new[] { "dateCreationFrom", "dateCreationTo" })
            {
                var picker = form.Find<DateTimePicker>(date);
                // Both pickers are checked so that the search uses the range from 1 to 30
                // November.
                picker.Value = date == "dateCreationFrom" ? new DateTime(2026, 11, 1) : new DateTime(2026, 11, 30);
                picker.Checked = true;
            }
            form.Press("buttonSearch");
        }

        private static IList<string> ClaimsListed()
        {
            // This returns null when the screen is not on top or the grid is not yet bound to a
            // list, which is what lets FormStep conditions wait on it.
            var grid = OnTop("FindClaimSubmissionForm")?.Find<DataGridView>("gridClaims");
            return (grid?.DataSource as IList<ClaimsViewModel>)?.Select(x => x.ClaimId).ToList();
        }

        /// <summary>
        /// Mono's file dialog: its view opened at the file's folder, as a click there does (the
        /// dialog refuses a file while the folder it shows, by default the missing ~/Desktop,
        /// does not exist), then the file's path typed and accepted.
        /// </summary>
        private static FormStep ChooseFile(string path)
        {
            return new FormStep(() => FormScript.Shown("DialogForm") != null, () =>
            {
                var dialog = FormScript.Shown("DialogForm");
                // The file view is found by its type name and must be the single such control on
                // the dialog.
                var view = dialog.Controls.Cast<Control>().Single(x => x.GetType().Name == "MWFFileView");
                view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
                // The first drop-down style combo box is the file name box, which takes the full
                // path.
                dialog.Controls.OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Accept();
            });
        }

        private static FormStep ReadMessage(IList<string> messages)
        {
            return new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () =>
            {
                var dialog = FormScript.Shown("MessageDialogForm");
                messages.Add(dialog.Find<Label>("lblMessage").Text);
                dialog.Press("buttonOk");
            });
        }

        /// <summary>The rows below the title row that name a claim.</summary>
        private static IList<ExcelRow> ClaimRows(ExcelWorksheet sheet, WorksheetColumnMap map)
        {
            // Row 0 is the title row, so the range starts at 1. A sheet with no rows at all makes
            // the count negative and Range throws.
            return Enumerable.Range(1, sheet.Rows.Count - 1).Select(x => sheet.Rows[x])
                .Where(x => !string.IsNullOrEmpty(x.GetCellValueAsString(map, "Claim ID"))).ToList();
        }

        private static string DataFolder()
        {
            var dataFolder = AppDomain.CurrentDomain.BaseDirectory;
            // This walks up from the binaries folder until it finds data/Submission. If the root
            // is reached without a match, GetDirectoryName returns null and the next Path.Combine
            // throws.
            while (!Directory.Exists(Path.Combine(dataFolder, "data", "Submission")))
                dataFolder = Path.GetDirectoryName(dataFolder);
            return dataFolder;
        }

        private static int RunProgram(ILicenseService licenseService)
        {
            // Program.Run configures AutoMapper's static mapper, which is initialised once unless reset.
            AutoMapper.Mapper.Reset();
            // Run returns when the main window closes. The 0 is returned only so this method fits
            // the start delegate that DialogDriver and FormScript take.
            Program.Run(licenseService);
            return 0;
        }

        /// <summary>
        /// Drops the workbook on the window, as from a file manager, and generates; returns the
        /// success dialog's message, read and closed while the generation ends.
        /// </summary>
        private static string DropAndGenerate(Form form, string excelFile)
        {
            string successMessage = null;
            var mainView = form.Find<Submission.UI.Views.MainView>("MainView");
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(mainView, new object[] { DropOf(excelFile) });

            // Dropping the workbook must have picked DOH and Claim.Submission from its contents
            // before Generate is enabled.
            Assert.Equal("DOH", ((ComboBoxPostOfficeTypeItem)form.Find<ComboBox>("ComboBoxValidationRules").SelectedItem).Name);
            Assert.Equal("Claim.Submission", ((ComboBoxTransactionTypeItem)form.Find<ComboBox>("comboBoxTransactionType").SelectedItem).Name);
            var generate = form.Find<Button>("buttonGenerate");
            Assert.True(generate.Enabled);

            // The timer catches the success dialog while the click runs, keeps its text and closes
            // it with buttonClose.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    var success = Application.OpenForms.OfType<SuccessfulGenerationForm>().FirstOrDefault(x => x.Visible);
                    if (success == null)
                        return;
                    timer.Stop();
                    successMessage = success.Find<Label>("labelMessage").Text;
                    success.Find<Button>("buttonClose").PerformClick();
                };
                timer.Start();
                generate.PerformClick();
            }
            return successMessage;
        }

        private static DragEventArgs DropOf(string file)
        {
            // The FileDrop payload is an array of paths, here a single path.
            var data = new DataObject(DataFormats.FileDrop, new[] { file });
            return new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        private string CopyWorkbook(string name)
        {
            var excelFile = Path.Combine(_folder, name);
            // The workbook is copied, so the data file stays unchanged and generation works on the
            // temp copy.
            File.Copy(Path.Combine(DataFolder(), "data", "Submission", name), excelFile);
            return excelFile;
        }

        private static int GetClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Post runs the callback on the form's thread without waiting, through BeginInvoke. Send
        /// blocks until it has run, through Invoke. Each of them needs the control's handle to
        /// exist.
        /// </summary>
        private sealed class FormSynchronizationContext : SynchronizationContext
        {
            private readonly Control _control;

            public FormSynchronizationContext(Control control)
            {
                _control = control;
            }

            public override void Post(SendOrPostCallback d, object state) => _control.BeginInvoke(d, state);

            public override void Send(SendOrPostCallback d, object state) => _control.Invoke(d, state);
        }

        /// <summary>
        /// This licence service validates every time, is never a trial, and its other methods do
        /// nothing. IsPrirotia is true only when PF2761 is among the organisation licences passed
        /// in.
        /// </summary>
        private sealed class LicenseServiceDouble : ILicenseService
        {
            public LicenseServiceDouble(params string[] organizationLicenses)
            {
                OrganizationLicenses = organizationLicenses;
            }

            public bool IsTrial => false;
            public IList<string> OrganizationLicenses { get; }
            public bool IsPrirotia => OrganizationLicenses.Contains("PF2761");

            public void InitializeValidationLicenseService(Action settingsAction) { }
            public bool ValidateLicense() => true;
            public void ReadLicenseProxySettings() { }
            public void Dispose() { }
        }
    }
}
