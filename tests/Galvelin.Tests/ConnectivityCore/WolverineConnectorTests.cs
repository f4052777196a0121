/*
 * Each test gets its own SOAP server serving the DOH validation endpoint on a loopback port. A
 * Wolverine connector is built and pointed at that endpoint. A claim file is generated and posted
 * through the connector, and the code and error count that come back are compared with an
 * in-process run of HaadTransactionValidator on the same transaction. The file content is then
 * swapped for a truncated document, which must give code -2 with no error collection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Core.Connectors.Wolverine;
using Galvelin.Connectivity.Settings;
using PostOfficeServer;
using Wolverine.Rules.Haad.Services;
using Xunit;

namespace Galvelin.Tests.ConnectivityCore
{
    /// <summary>
    /// A transaction file validated through the Wolverine connector its builder makes, against the
    /// stand-in's DOH validation on a free 127.0.0.1 port.
    /// </summary>
    public class WolverineConnectorTests : IDisposable
    {
        private readonly SoapServer _server;

        public WolverineConnectorTests()
        {
            // Port 0 gives a free port, and the listener is stopped so the SOAP server can bind
            // it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new SoapServer(port);
            _server.Register(WolverineValidation.DohPath, WolverineValidation.Doh());
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        [Fact]
        public void APostedFileComesBackWithTheStatusAndErrorsOfTheRuleValidator()
        {
            var settings = new Galvelin.Connectivity.Settings.ConnectivitySettings();
            settings.ProxySettings.SetNoProxy();
            // The service URL is set on the builder before Build. The custom settings with no
            // proxy are then used for this connector.
            var connector = new WolverineConnectorBuilder(new ConnectivitySettingsFileRepository())
                .SetServiceUrl(_server.Url + WolverineValidation.DohPath)
                .BuildWithCustomConnectivitySettings(settings);
            // The amounts are consistent: gross 100 equals patient share 0 plus net 100.
            var claim = new DohRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                PayerId = "A001".ToSourceableString(),
                ProviderId = "MF1234".ToSourceableString(),
                Gross = 100m.ToSourceableNullableDecimal(),
                PatientShare = 0m.ToSourceableNullableDecimal(),
                Net = 100m.ToSourceableNullableDecimal()
            };
            claim.Member.Id = "MEM-77".ToSourceableString();
            var transaction = DohPostOfficeTransaction.CreateTransaction(TransactionTypeEnum.ClaimSubmission, "MF1234", "A001", DispositionFlagEnum.Test, claim, "claims");
            // A fixed transaction date goes into the generated file instead of the current time.
            transaction.TransactionDate = new DateTime(2024, 3, 5, 14, 30, 0).ToSourceableNullableDateTime();
            // The generator builds the file, and its content and name are copied onto the
            // transaction, which is what the connector posts.
            var file = new XmlGeneratorFactory().GetPostOfficeFile(transaction, "Tests");
            transaction.TransactionFileContent = file.Content;
            transaction.TransactionFileName = file.Name;

            var result = connector.ValidateTransaction(transaction);

            // The expected result comes from validating the same transaction locally. The test
            // therefore compares only the code and the number of errors, not fixed values.
            var expected = HaadTransactionValidator.Validate(transaction);
            Assert.Equal(expected.Code, result.Code);
            Assert.Equal(expected.ErrorCollection.ValidationErrors.Count, result.ErrorCollection.ValidationErrors.Count);

            // A header that never closes, so the document cannot be parsed.
            transaction.TransactionFileContent = System.Text.Encoding.ASCII.GetBytes("<Claim.Submission><Header>");
            var unreadable = connector.ValidateTransaction(transaction);

            // An unreadable file is reported through code -2 and a description, with no error
            // collection.
            Assert.Equal(-2, unreadable.Code);
            Assert.StartsWith("The file is not a readable transaction", unreadable.Description);
            Assert.Null(unreadable.ErrorCollection);
        }
    }
}
