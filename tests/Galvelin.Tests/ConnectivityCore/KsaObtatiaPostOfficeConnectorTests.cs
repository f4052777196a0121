/*
 * Starts one SoapServer on a free loopback port that hosts the Ksa and Dhpo endpoints of
 * TempuriPostOffice, each over its own PostOfficeStore, plus MemberRegistration over the Dhpo
 * store. Both stores hold the same single login, password and licence. Each test builds a
 * connector with its builder and fresh settings that turn off proxy use, then drives it with a
 * login whose ResourceUrl points at one endpoint path. UploadSearchAndDownload runs the same
 * upload, search and download round trip for the two post office connectors, while the member test
 * checks only the upload reply.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Settings;
using PostOfficeServer;
using Xunit;

namespace Galvelin.Tests.ConnectivityCore
{
    /// <summary>
    /// The KSA and OBTATIA (DHPO) post offices and OBTATIA member registration through the connectors
    /// their builders make, against the stand-ins on a free 127.0.0.1 port. Logins of the custom
    /// environments carry the stand-in's URL.
    /// </summary>
    public class KsaObtatiaPostOfficeConnectorTests : IDisposable
    {
        private const string Login = "facility-login";
        private const string Password = "secret";
        private const string License = "MF123";
        /// <summary>
        /// Owned by the test instance, so each test starts its own server and Dispose shuts it
        /// down.
        /// </summary>
        private readonly SoapServer _server;

        public KsaObtatiaPostOfficeConnectorTests()
        {
            // Port 0 lets the OS pick a free port; stopping the listener frees it for SoapServer
            // to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var ksa = new PostOfficeStore();
            var dhpo = new PostOfficeStore();
            ksa.AddAccount(Login, Password, new[] { License });
            dhpo.AddAccount(Login, Password, new[] { License });
            _server = new SoapServer(port);
            _server.Register(TempuriPostOffice.KsaPath, TempuriPostOffice.Ksa(ksa));
            _server.Register(TempuriPostOffice.DhpoPath, TempuriPostOffice.Dhpo(dhpo));
            // MemberRegistration shares the Dhpo store, so member files and Dhpo post office files
            // sit in the same state.
            _server.Register(MemberRegistration.Path, new MemberRegistration(dhpo));
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private static IConnectivitySettings Settings()
        {
            var settings = new Galvelin.Connectivity.Settings.ConnectivitySettings();
            // Fresh settings are built for every connector, with proxy use turned off so requests
            // go straight to the loopback server.
            settings.ProxySettings.SetNoProxy();
            return settings;
        }

        private PostOfficeLogin LoginAt(PostOfficeEnvironmentTypeEnum environment, string path)
        {
            // The login takes the environment type, the shared credentials and licence, and a
            // ResourceUrl made from the server URL plus the given path.
            return new PostOfficeLogin(environment, Login, Password) { ResourceUrl = _server.Url + path }.SetLicenses(License);
        }

        /// <summary>
        /// Builds a minimal transaction whose header names License as sender; the header's date and
        /// RecordCount of 1 are what the later search result is checked against.
        /// </summary>
        private static byte[] ClaimFile(string rootName, string receiverId)
        {
            return Encoding.UTF8.GetBytes(
                $"<{rootName}><Header><SenderID>{License}</SenderID><ReceiverID>{receiverId}</ReceiverID>" +
                "<TransactionDate>05/03/2024 09:05</TransactionDate><RecordCount>1</RecordCount><DispositionFlag>TEST</DispositionFlag></Header>" +
                $"<Claim><ID>CLM-1</ID></Claim></{rootName}>");
        }

        private static void UploadSearchAndDownload(IPostOfficeConnector connector, PostOfficeLogin login, string rootName)
        {
            // The bytes are kept so the download can be compared with the upload exactly.
            var content = ClaimFile(rootName, "A001");

            var upload = connector.UploadTransaction(login, new UploadingSettings("claims.xml", content));
            // The connector's error message becomes the assertion message, so a failure shows the
            // reply text.
            Assert.True(upload.IsSuccess, upload.ErrorMessage);

            // The search covers the whole month of the header date and both download statuses, so
            // the single upload is found whether or not it is marked.
            var search = connector.SearchTransactions(login,
                new SearchingSettings(SendingDirectionEnum.SentOnly, DownloadStatusEnum.New | DownloadStatusEnum.Downloaded)
                    .AddDateCondition(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)),
                SearchingModeEnum.Default);
            Assert.True(search.IsSuccess, search.ErrorMessage);
            var found = Assert.Single(search.FoundedFiles);
            Assert.Equal("claims.xml", found.Name);
            Assert.Equal("A001", found.ReceiverId);
            // The expected value shows the header's date text is read day first, then month.
            Assert.Equal(new DateTime(2024, 3, 5, 9, 5, 0), found.TransactionDate);

            // The download uses the Id from the search result, not one from the upload reply.
            var download = connector.DownloadTransactionFile(login, found.Id);
            Assert.True(download.IsSuccess, download.ErrorMessage);
            Assert.Equal("claims.xml", download.File.Name);
            Assert.Equal(content, download.File.Content);
        }

        [Fact]
        public void KsaLoginUploadsSearchesAndDownloads()
        {
            var connector = new KsaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(Settings());

            // The Ksa endpoint is sent a file whose root element is Encounter.Submission, while
            // the Dhpo test uses Claim.Submission.
            UploadSearchAndDownload(connector, LoginAt(PostOfficeEnvironmentTypeEnum.KsaSupportCustom, TempuriPostOffice.KsaPath), "Encounter.Submission");
        }

        [Fact]
        public void ObtatiaLoginUploadsSearchesAndDownloads()
        {
            var connector = new ObtatiaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(Settings());

            UploadSearchAndDownload(connector, LoginAt(PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom, TempuriPostOffice.DhpoPath), "Claim.Submission");
        }

        [Fact]
        public void ObtatiaMembersUploadOfAMemberRegisterGetsItsFileId()
        {
            var connector = new ObtatiaMembersConnectorBuilder().BuildWithCustomConnectivitySettings(Settings());
            var file = Encoding.UTF8.GetBytes(
                $"<Member.Registration><Header><SenderID>{License}</SenderID><ReceiverID>INS-1</ReceiverID><PayerID>A001</PayerID>" +
                "<TransactionDate>05/03/2024 09:05</TransactionDate><RecordCount>1</RecordCount><DispositionFlag>TEST</DispositionFlag></Header>" +
                "<Person><FirstName>Amal</FirstName><FamilyName>Haddad</FamilyName><BirthDate>03/07/1990</BirthDate></Person></Member.Registration>");

            // Unlike the post office connectors, this connector takes the raw file bytes directly
            // instead of UploadingSettings.
            var uploaded = connector.UploadTransaction(LoginAt(PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom, MemberRegistration.Path), file);

            Assert.True(uploaded.IsSuccess, uploaded.ErrorMessage);
            // A successful upload must return a file id of exactly 32 characters and no error
            // report.
            Assert.Equal(32, uploaded.FileId.Length);
            Assert.Null(uploaded.ErrorReport);
        }
    }
}
