/*
 * Runs the connector that DohPostOfficeConnectorBuilder makes against an in-process SoapServer
 * hosting DohPostOffice over a PostOfficeStore with three accounts. xUnit creates a new class
 * instance for each test, so each test gets its own store and server on a free loopback port, and
 * Dispose shuts that server down. Helpers build logins aimed at the server, generate claim
 * submission files through XmlGeneratorFactory, and build searches bounded around Start. The tests
 * cover upload, search and download with status marking, a failed login, parallel uploads from two
 * accounts, and a search that splits its date range while pages come back full.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Settings;
using PostOfficeServer;
using Xunit;

namespace Galvelin.Tests.Connectivity
{
    /// <summary>
    /// The DOH connector as Galvelin.Submission builds it (DohPostOfficeConnectorBuilder, API V3) against the post
    /// office stand-in on a free 127.0.0.1 port, reached through custom-test-environment logins: a
    /// provider (licence MF1234) sends claims to a payer (licence A001).
    /// </summary>
    public class DohPostOfficeConnectorTests : IDisposable
    {
        /// <summary>
        /// Anchoring on today at 09:00 keeps every generated transaction date, and the one-day
        /// search window on each side, relative to the day of the run.
        /// </summary>
        private static readonly DateTime Start = DateTime.Today.AddHours(9);
        /// <summary>
        /// Kept as a field so a test can lower the store's SearchLimit after uploading.
        /// </summary>
        private readonly PostOfficeStore _store = new PostOfficeStore();
        private readonly SoapServer _server;
        private readonly string _url;
        /// <summary>
        /// The builder receives this same instance, and the last test changes its search settings
        /// after the connector is built and expects the change to take effect.
        /// </summary>
        private readonly IConnectivitySettings _settings = new Galvelin.Connectivity.Settings.ConnectivitySettings();
        private readonly IDohPostOfficeConnector _connector;

        public DohPostOfficeConnectorTests()
        {
            // Binding to port 0 makes the OS assign a free port; the listener is stopped at once
            // so SoapServer can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Each account ties a login and password to its licences; the clinic account lets the
            // parallel test check that uploads land in the right account.
            _store.AddAccount("provider", "secret", new[] { "MF1234" });
            _store.AddAccount("clinic", "other", new[] { "MF5678" });
            _store.AddAccount("payer", "paid", new[] { "A001" });
            _server = new SoapServer(port);
            _server.Register(DohPostOffice.Path, new DohPostOffice(_store));
            _server.Start();
            // The full endpoint, the server's base URL plus the DohPostOffice path, becomes every
            // login's ResourceUrl.
            _url = _server.Url + DohPostOffice.Path;

            _connector = new DohPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(_settings);
        }

        private PostOfficeLogin Login(string name, string password, string licence)
        {
            // Setting ResourceUrl on the login is what sends its calls to this server.
            return new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, name, password) { ResourceUrl = _url }.SetLicenses(licence);
        }

        /// <summary>
        /// hoursAfterStart shifts the transaction date, so uploads get distinct dates; for example,
        /// 3 gives Start plus three hours, which is 12:00.
        /// </summary>
        private static UploadingSettings GenerateClaimSubmission(string senderId, string fileName, int hoursAfterStart = 0)
        {
            var transaction = new ClaimSubmissionTransaction
            {
                SenderId = senderId.ToSourceableString(),
                ReceiverId = "A001".ToSourceableString(),
                TransactionDate = Start.AddHours(hoursAfterStart).ToSourceableNullableDateTime(),
                DispositionFlag = DispositionFlagEnum.Production.ToSourceableEnum(),
                TransactionFileName = fileName
            };
            // The claim's amounts agree: gross 100 minus patient share 20 gives net 80, which is
            // also the net of its single activity.
            var claim = new DohRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                PayerId = "A001".ToSourceableString(),
                ProviderId = senderId.ToSourceableString(),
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

            // The upload settings take the generated name and content unchanged, which is why
            // downloads are compared against claims.FileName and claims.FileContent; the parallel
            // test strips .xml from the names, so the generated name carries that extension.
            var file = new XmlGeneratorFactory().GetPostOfficeFile(transaction, "Galvelin Connectivity UI", null);
            return new UploadingSettings(file.Name, file.Content);
        }

        private static SearchingSettings Search(SendingDirectionEnum direction, DownloadStatusEnum status)
        {
            // A window of one day before and after Start covers every offset used here, at most 12
            // hours.
            return new SearchingSettings(direction, status).AddDateCondition(Start.AddDays(-1), Start.AddDays(1));
        }

        [Fact]
        public void UploadedClaimIsFoundDownloadedByThePayerAndLeavesItsNewFilesOnceMarked()
        {
            var provider = Login("provider", "secret", "MF1234");
            var payer = Login("payer", "paid", "A001");
            var claims = GenerateClaimSubmission("MF1234", "MF1234_claims");

            // The returned TransactionId is the key that the later search and download results are
            // matched against.
            var upload = _connector.UploadTransaction(provider, claims);

            Assert.Equal(ShafafiyaReplyCodeEnum.Success, upload.ResponseCode);
            // Combining New and Downloaded finds the file whatever its status.
            var sent = _connector.SearchTransactions(provider, Search(SendingDirectionEnum.SentOnly, DownloadStatusEnum.New | DownloadStatusEnum.Downloaded));
            var found = Assert.Single(sent.FoundedFiles);
            Assert.Equal(upload.TransactionId, found.Id);
            Assert.Equal(claims.FileName, found.Name);
            Assert.Equal("A001", found.ReceiverId);
            Assert.Equal(1, found.RecordCount);
            // The found date equals Start because hoursAfterStart defaults to zero.
            Assert.Equal(Start, found.TransactionDate);

            var newForPayer = _connector.SearchTransactions(payer, Search(SendingDirectionEnum.ReceivedOnly, DownloadStatusEnum.New));
            Assert.Equal(upload.TransactionId, Assert.Single(newForPayer.FoundedFiles).Id);

            // doUpdateStatus: true marks the file as downloaded, so it drops out of the payer's
            // New search and shows in the Downloaded search with IsDownloaded set.
            var download = _connector.DownloadTransactionFile(payer, upload.TransactionId, doUpdateStatus: true);

            Assert.True(download.IsSuccess);
            Assert.Equal(claims.FileName, download.File.Name);
            Assert.Equal(claims.FileContent, download.File.Content);
            Assert.Empty(_connector.SearchTransactions(payer, Search(SendingDirectionEnum.ReceivedOnly, DownloadStatusEnum.New)).FoundedFiles);
            Assert.True(Assert.Single(_connector.SearchTransactions(payer, Search(SendingDirectionEnum.ReceivedOnly, DownloadStatusEnum.Downloaded)).FoundedFiles).IsDownloaded);
        }

        [Fact]
        public void WrongPasswordComesBackAsTheLoginError()
        {
            // The account exists but the password is wrong, so the reply must carry the login
            // error code rather than succeed.
            var response = _connector.UploadTransaction(Login("provider", "wrong", "MF1234"), GenerateClaimSubmission("MF1234", "MF1234_claims"));

            Assert.Equal(ShafafiyaReplyCodeEnum.LoginFailed, response.ResponseCode);
            Assert.False(response.IsSuccess);
            Assert.NotEmpty(response.ErrorMessage);
        }

        [Fact]
        public void ParallelUploadsOfTwoLoginsEachReachTheirOwnAccount()
        {
            var logins = new[] { Login("provider", "secret", "MF1234"), Login("clinic", "other", "MF5678") };

            var responses = new UploadResponse[8];
            // Eight uploads run concurrently through one connector; even indexes use the provider
            // login and odd indexes use the clinic login.
            Parallel.For(0, responses.Length, i =>
            {
                var login = logins[i % 2];
                // Each file is named after the login's first licence and the loop index, so the
                // clinic uploads MF5678_1, _3, _5 and _7.
                responses[i] = _connector.UploadTransaction(login, GenerateClaimSubmission(login.Licenses[0], login.Licenses[0] + "_" + i));
            });

            Assert.All(responses, r => Assert.Equal(ShafafiyaReplyCodeEnum.Success, r.ResponseCode));
            var clinicFiles = _connector.SearchTransactions(logins[1], Search(SendingDirectionEnum.SentOnly, DownloadStatusEnum.New)).FoundedFiles;
            // The names are sorted before comparing because parallel uploads arrive in no fixed
            // order; the clinic's sent search must hold its own four files and none of the
            // provider's.
            Assert.Equal(new[] { "MF5678_1", "MF5678_3", "MF5678_5", "MF5678_7" }, clinicFiles.Select(f => f.Name.Replace(".xml", string.Empty)).OrderBy(n => n));
        }

        [Fact]
        public void SearchOfAllTransactionsSplitsTheRangeWhileAPageComesBackFull()
        {
            var provider = Login("provider", "secret", "MF1234");
            // Five uploads three hours apart give transaction dates from 09:00 to 21:00, all
            // inside the search window.
            for (var i = 0; i < 5; i++)
            {
                Assert.True(_connector.UploadTransaction(provider, GenerateClaimSubmission("MF1234", "MF1234_" + i, i * 3)).IsSuccess);
            }

            // The store's page size and the connector's record limit are both set to 2, so a page
            // of two counts as full.
            _store.SearchLimit = 2;
            _settings.SearchSettings.WebServiceLimitOfRecords = 2;

            var search = Search(SendingDirectionEnum.SentOnly, DownloadStatusEnum.New);
            var page = _connector.SearchTransactions(provider, search);
            // Default mode returns a single page of two, while AllTransactionsFromDateRange keeps
            // splitting the range while a page comes back full and must gather all five in date
            // order.
            var all = _connector.SearchTransactions(provider, search, SearchingModeEnum.AllTransactionsFromDateRange);

            Assert.Equal(2, page.FoundedFiles.Count);
            Assert.Equal(ShafafiyaReplyCodeEnum.Success, all.ResponseCode);
            Assert.Equal(Enumerable.Range(0, 5).Select(i => Start.AddHours(i * 3)), all.FoundedFiles.Select(f => f.TransactionDate));
        }

        public void Dispose()
        {
            // Stopping the server after each test releases its port.
            _server.Dispose();
        }
    }
}
