/*
 * Drives the upload dialog end to end against a SOAP server on the loopback interface. The
 * constructor reserves a free port, registers one account licensed for MF1234 and starts the
 * server. Each test builds claim transactions and opens UploadTransactionsForm modally through
 * FormScript.Run. It then answers every window with a FormStep whose first delegate waits for that
 * window's state and whose second presses its buttons. Rows and report errors are copied out
 * inside the steps, so the assertions run only after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using Galvelin.Tests.CommonUI;
using PostOfficeServer;
using Xunit;

namespace Galvelin.Tests.ConnectivityUI
{
    /// <summary>
    /// The upload window as MainView opens it (J9): UploadTransactionsForm with the DOH connector
    /// Galvelin.Submission builds, generating and sending each claim file to the post office stand-in on a free
    /// 127.0.0.1 port through a custom-test-environment login.
    /// </summary>
    [Collection(DialogDriver.Collection)]
    public class UploadTransactionsFormTests : IDisposable
    {
        /// <summary>
        /// Fixed at 09:00 today so the transaction date, the activity start and the first test's
        /// search window (Start minus one day to Start plus one day) all agree.
        /// </summary>
        private static readonly DateTime Start = DateTime.Today.AddHours(9);
        /// <summary>
        /// The DohPostOffice registered in the constructor receives this same instance, so the
        /// account added later by the licence test is known to the running server.
        /// </summary>
        private readonly PostOfficeStore _store = new PostOfficeStore();
        private readonly SoapServer _server;
        /// <summary>
        /// Built with default ConnectivitySettings; the same connector is handed to the form and is
        /// also used directly by the first test to search what the server received.
        /// </summary>
        private readonly IPostOfficeConnector _connector =
            new DohPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(new Galvelin.Connectivity.Settings.ConnectivitySettings());

        public UploadTransactionsFormTests()
        {
            // Port 0 makes the system pick a free loopback port; the listener is stopped at once
            // so SoapServer can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The licence MF1234 matches the SenderId that ClaimSubmission writes, so uploads with
            // Login("secret") are accepted.
            _store.AddAccount("provider", "secret", new[] { "MF1234" });
            _server = new SoapServer(port);
            _server.Register(DohPostOffice.Path, new DohPostOffice(_store));
            _server.Start();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own server and port,
        /// and this disposes it.
        /// </summary>
        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Only the password varies: "secret" matches the account added in the constructor, and
        /// "wrong" makes the login fail.
        /// </summary>
        private PostOfficeLogin Login(string password)
        {
            return new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "provider", password)
                { ResourceUrl = _server.Url + DohPostOffice.Path }.SetLicenses("MF1234");
        }

        /// <summary>
        /// Builds one claim with one activity, whose amounts agree: Net 80 = Gross 100 −
        /// PatientShare 20, and the activity Net is also 80. The file name follows
        /// MF1234_A001_{claimId}.zip, so "CLM-1" gives MF1234_A001_CLM-1.zip, which the first test
        /// expects as the row's TransactionFile.
        /// </summary>
        private static PostOfficeTransaction ClaimSubmission(string claimId)
        {
            var transaction = new ClaimSubmissionTransaction
            {
                SenderId = "MF1234".ToSourceableString(),
                ReceiverId = "A001".ToSourceableString(),
                TransactionDate = Start.ToSourceableNullableDateTime(),
                DispositionFlag = DispositionFlagEnum.Production.ToSourceableEnum(),
                TransactionFileName = $"MF1234_A001_{claimId}.zip"
            };
            var claim = new DohRootObject
            {
                Id = claimId.ToSourceableString(),
                PayerId = "A001".ToSourceableString(),
                ProviderId = "MF1234".ToSourceableString(),
                Gross = 100m.ToSourceableNullableDecimal(),
                PatientShare = 20m.ToSourceableNullableDecimal(),
                Net = 80m.ToSourceableNullableDecimal()
            };
            claim.Member.Id = "MEM-1".ToSourceableString();
            transaction.AddRootObject(claim);
            claim.AddActivity(new DohActivity
            {
                Id = "ACT-1".ToSourceableString(),
                Start = Start.ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.CPT.ToSourceableEnum(),
                Code = "99213".ToSourceableString(),
                Quantity = 1m.ToSourceableNullableDecimal(),
                Net = 80m.ToSourceableNullableDecimal(),
                Clinician = "DOH-P-1".ToSourceableString()
            });
            return transaction;
        }

        /// <summary>
        /// Presses Upload as many times as asked, each time after the previous upload's closing
        /// message, and returns the rows as each upload left them.
        /// </summary>
        private IList<UploadFileViewModel[]> Upload(PostOfficeLogin login, int uploads)
        {
            // Two files, so every snapshot holds two rows in this order.
            var transactions = new List<PostOfficeTransaction> { ClaimSubmission("CLM-1"), ClaimSubmission("CLM-2") };
            var outcomes = new List<UploadFileViewModel[]>();
            // Looks the form up afresh on each call, because the steps run both before and after
            // it is shown.
            Form Window() => FormScript.Shown("UploadTransactionsForm");

            // With uploads = 2 the script runs five steps: Upload; snapshot and OK; Upload;
            // snapshot and OK; Close. The first step waits for the form to exist before pressing
            // anything.
            var steps = new List<FormStep> { new FormStep(() => Window() != null, () => Window().Press("btnUpload")) };
            for (var i = 0; i < uploads; i++)
            {
                // Computed per iteration so that each closure captures its own value rather than
                // the loop variable.
                var last = i == uploads - 1;
                steps.Add(new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () =>
                {
                    var view = Window().Find<UploadTransactionsView>("uploadTransactionsView");
                    // Copies the four fields into new view models, so each snapshot keeps this
                    // upload's values even if the view's rows change afterwards.
                    outcomes.Add(((IUploadTransactionsView)view).UploadFiles.Select(x => new UploadFileViewModel
                    {
                        TransactionFile = x.TransactionFile,
                        UploadStatus = x.UploadStatus,
                        TransactionId = x.TransactionId,
                        ErrorDescription = x.ErrorDescription
                    }).ToArray());
                    // Dismissing the closing message is what lets the following step, which waits
                    // for the message to be gone, go on.
                    FormScript.Shown("MessageDialogForm").Press("buttonOk");
                }));
                steps.Add(new FormStep(() => FormScript.Shown("MessageDialogForm") == null,
                    () => Window().Press(last ? "btnClose" : "btnUpload")));
            }

            // The steps are played while ShowDialog blocks; ShowDialog returns after btnClose, and
            // the using block then disposes the form.
            FormScript.Run(() =>
            {
                using (var form = new UploadTransactionsForm(_connector, transactions, new List<PostOfficeLogin> { login }, null, SystemIcons.Application))
                    return form.ShowDialog();
            }, steps.ToArray());

            return outcomes;
        }

        [Fact]
        public void UploadsEveryFileAndASecondUploadSkipsTheFilesAlreadyUploaded()
        {
            var outcomes = Upload(Login("secret"), 2);

            var first = outcomes[0];
            Assert.Equal(new[] { "MF1234_A001_CLM-1.zip", "MF1234_A001_CLM-2.zip" }, first.Select(x => x.TransactionFile));
            Assert.All(first, x => Assert.Equal(UploadStatusEnum.Success, x.UploadStatus));
            Assert.All(first, x => Assert.False(string.IsNullOrEmpty(x.TransactionId)));
            // The second upload reports the same transaction ids as the first, showing that it
            // sent nothing new.
            Assert.Equal(first.Select(x => x.TransactionId), outcomes[1].Select(x => x.TransactionId));

            // The found files are compared sorted by id and by name, so the order the server
            // returns them in does not matter.
            var sent = _connector.SearchTransactions(Login("secret"),
                new SearchingSettings(SendingDirectionEnum.SentOnly, DownloadStatusEnum.New).AddDateCondition(Start.AddDays(-1), Start.AddDays(1)));
            Assert.Equal(first.Select(x => x.TransactionId).OrderBy(x => x), sent.FoundedFiles.Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(first.Select(x => x.TransactionFile).OrderBy(x => x), sent.FoundedFiles.Select(x => x.Name).OrderBy(x => x));
        }

        [Fact]
        public void UploadRefusedForASenderTheLoginHoldsNoLicenceForOpensThePostOfficesErrorReport()
        {
            // "branch" holds only MF5678, while the claim's SenderId is MF1234, so the server
            // refuses the file.
            _store.AddAccount("branch", "secret", new[] { "MF5678" });
            var login = new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "branch", "secret")
                { ResourceUrl = _server.Url + DohPostOffice.Path }.SetLicenses("MF5678");
            // Filled inside a step and read only after FormScript.Run returns.
            IList<ValidationErrorMessageViewModel> errors = null;
            Form Window() => FormScript.Shown("UploadTransactionsForm");

            FormScript.Run(() =>
                {
                    using (var form = new UploadTransactionsForm(_connector, new List<PostOfficeTransaction> { ClaimSubmission("CLM-1") },
                               new List<PostOfficeLogin> { login }, null, SystemIcons.Application))
                        return form.ShowDialog();
                },
                new FormStep(() => Window() != null, () => Window().Press("btnUpload")),
                new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () => FormScript.Shown("MessageDialogForm").Press("buttonOk")),
                // A click on the row's "Open report" link.
                new FormStep(() => FormScript.Shown("MessageDialogForm") == null, () =>
                {
                    // OnCellContentClick is protected, so it is invoked through reflection with
                    // the report column's index and row 0, the only row.
                    var grid = Window().Find<DataGridView>("gridUploadFiles");
                    var report = grid.Columns.Cast<DataGridViewColumn>().Single(x => x.DataPropertyName == "ErrorReportDescription");
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new DataGridViewCellEventArgs(report.Index, 0) });
                }),
                new FormStep(() => FormScript.Shown("ValidationReportForm") != null, () =>
                {
                    // Reuses the grid reader from ValidationReportFormTests to copy out the shown
                    // error rows before the report is closed.
                    errors = ValidationReportFormTests.Rows(FormScript.Shown("ValidationReportForm"));
                    FormScript.Shown("ValidationReportForm").ClickLink("linkClose");
                }),
                new FormStep(() => FormScript.Shown("ValidationReportForm") == null, () => Window().Press("btnClose")));

            // Exactly one error comes back, carrying the server's own wording.
            Assert.Equal("Header.SenderID 'MF1234' is not a licence of login 'branch'.", Assert.Single(errors).ErrorDescription);
        }

        [Fact]
        public void WrongPasswordLeavesEveryFileFailedWithThePostOfficesMessage()
        {
            // One upload gives one snapshot; Assert.Single fails if the message appeared any other
            // number of times.
            var rows = Assert.Single(Upload(Login("wrong"), 1));

            Assert.All(rows, x => Assert.Equal(UploadStatusEnum.Failed, x.UploadStatus));
            Assert.All(rows, x => Assert.Equal("Login failed: wrong login or password.", x.ErrorDescription));
        }
    }
}
