/*
 * Each test gets its own SOAP server, because xUnit builds a new instance of the class for every
 * test and disposes it afterwards. The server runs the personal profile service over its data file
 * on a loopback port. Person-register transactions go through a connector built with no proxy. The
 * asserts check three things: which service values are merged into the modified copy of the
 * transaction, that the input transaction is left as it was, and how persons are split into valid
 * and failed transactions with one error message for each failure.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Connectors;
using PostOfficeServer;
using Xunit;

namespace Galvelin.Tests.ConnectivityCore
{
    /// <summary>
    /// A person register checked with the DoH personal profile service as person-register generation
    /// asks it (one login, the whole transaction), against the stand-in on a free 127.0.0.1 port and
    /// its persons.xml. The login's URL is http, as the stand-in serves.
    /// </summary>
    public class PersonalProfileConnectorTests : IDisposable
    {
        private readonly SoapServer _server;

        public PersonalProfileConnectorTests()
        {
            // Binding port 0 makes the OS choose a free port. The listener is stopped at once so
            // that the SOAP server can bind the same port number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new SoapServer(port);
            // The service is reached at its Path. Login() builds the resource URL from that same
            // Path.
            _server.Register(PersonalProfileService.Path, new PersonalProfileService(PersonalProfileService.DefaultDataFile));
            _server.Start();
        }

        public void Dispose()
        {
            // The server is stopped after every test, so the next test's constructor starts a
            // fresh one on a new port.
            _server.Dispose();
        }

        /// <summary>
        /// A person as the person register reader gives it: every value set, absent ones empty.
        /// </summary>
        private static DohRootObject Person(string emiratesId, DateTime birthDate, string firstName, string lastName)
        {
            // Absent values go through the same ToSourceableString extension as present ones,
            // starting from a null string. The first test shows the service filling some of them,
            // such as the middle and Arabic names and the unified number.
            string none = null;
            var person = new DohRootObject
            {
                UnifiedNumber = none.ToSourceableString(),
                PassportNumber = none.ToSourceableString(),
                FirstNameEn = firstName.ToSourceableString(),
                MiddleNameEn = none.ToSourceableString(),
                LastNameEn = lastName.ToSourceableString(),
                FirstNameAr = none.ToSourceableString(),
                MiddleNameAr = none.ToSourceableString(),
                LastNameAr = none.ToSourceableString(),
                NationalityCode = 784.ToSourceableNullableInt(),
                CityCode = 1.ToSourceableNullableInt()
            };
            // Member is filled in place after the initializer. The Emirates ID set here is the one
            // the service's error message quotes for an unknown person.
            person.Member.EmiratesIdNumber = emiratesId.ToSourceableString();
            person.Member.BirthDate = birthDate.ToSourceableNullableDateTime();
            return person;
        }

        private PersonalProfileLogin Login()
        {
            // ResourceUrl joins the server's base URL with the service path, so the connector's
            // call reaches the local server.
            return new PersonalProfileLogin(PostOfficeEnvironmentTypeEnum.Doh, new PersonalProfileSettings { Login = "pp-user", Password = "pp-secret" })
            {
                ResourceUrl = _server.Url + PersonalProfileService.Path
            };
        }

        private static IPersonalProfileConnector Connector()
        {
            // With no proxy, the loopback request goes straight to the local server.
            var settings = new Galvelin.Connectivity.Settings.ConnectivitySettings();
            settings.ProxySettings.SetNoProxy();
            return new PersonalProfileConnectorBuilder().BuildWithCustomConnectivitySettings(settings);
        }

        [Fact]
        public void PersonRegisterGetsTheServiceNamesForAKnownIdAndAnErrorForAnUnknownOne()
        {
            var connector = Connector();
            var login = Login();
            // The first person exists in the service data; the second one, added below, does not.
            var transaction = DohPostOfficeTransaction.CreateTransaction(TransactionTypeEnum.PersonRegister, "MF123", "DOH", DispositionFlagEnum.Test,
                Person("784-1980-1234567-1", new DateTime(1980, 5, 1), "Ahmad", "Mansouri"), "persons.xml");
            transaction.AddRootObject(Person("784-1999-9999999-9", new DateTime(1999, 1, 2), "Nobody", "Known"));

            var result = connector.GetPersonalProfileDetails(login, transaction, 1);

            // The service was reached, but one person failed, so the call as a whole is not a
            // success even though changes were found.
            Assert.True(result.IsConnected);
            Assert.False(result.IsSuccess);
            Assert.True(result.IsAnyChangeFound);
            var modified = result.ModifiedPostOfficeTransaction.RootObjects;
            // Service values replace the sent ones. For example, "Ahmad Mansouri" comes back as
            // "Ahmed Khalid Al Mansoori", which also fills the middle name.
            Assert.Equal(new[] { "Ahmed", "Khalid Al", "Mansoori" }, new[] { modified[0].FirstNameEn.Value, modified[0].MiddleNameEn.Value, modified[0].LastNameEn.Value });
            Assert.Equal(new[] { "أحمد", "خالد", "المنصوري" }, new[] { modified[0].FirstNameAr.Value, modified[0].MiddleNameAr.Value, modified[0].LastNameAr.Value });
            Assert.Equal("1000001", modified[0].UnifiedNumber.Value);
            // The birth date is sent, and it is kept unchanged in the modified copy.
            Assert.Equal(new DateTime(1980, 5, 1), modified[0].Member.BirthDate.Value);
            // The unknown person stays in the modified copy with its input values.
            Assert.Equal("Nobody", modified[1].FirstNameEn.Value);
            // The modified transaction is a separate copy; the caller's transaction keeps "Ahmad".
            Assert.Equal("Ahmad", transaction.RootObjects[0].FirstNameEn.Value);

            var error = Assert.Single(result.ErrorMessages);
            Assert.Contains("No data found", error);
            Assert.Contains("784-1999-9999999-9", error);
            // The valid transaction's file name gets "_Valid" before the extension: "persons.xml"
            // becomes "persons_Valid.xml".
            Assert.Equal("persons_Valid.xml", result.ValidPostOfficeTransaction.TransactionFileName);
            Assert.Equal("Mansoori", Assert.Single(result.ValidPostOfficeTransaction.RootObjects).LastNameEn.Value);
            Assert.Equal("Nobody", Assert.Single(result.FailedPostOfficeTransaction.RootObjects).FirstNameEn.Value);
        }

        [Fact]
        public void ANewbornWithTheDefaultIdLeavesTheNextMemberWithThatIdToTheService()
        {
            // A newborn 30 days old that carries the placeholder ID shared with the next person.
            var transaction = DohPostOfficeTransaction.CreateTransaction(TransactionTypeEnum.PersonRegister, "MF123", "DOH", DispositionFlagEnum.Test,
                Person("111-1111-1111111-1", DateTime.Today.AddDays(-30), "Baby", "Born"), "persons.xml");
            var member = Person("111-1111-1111111-1", new DateTime(1990, 11, 20), "Nobody", "Known");
            // The unified number is the only value that tells this member apart from the newborn
            // with the same ID.
            member.UnifiedNumber = "1000002".ToSourceableString();
            transaction.AddRootObject(member);

            var result = Connector().GetPersonalProfileDetails(Login(), transaction, 1);

            // Both persons pass. The newborn keeps its own names, and the member gets the
            // service's names, Sara Haddad, as the asserts below show.
            Assert.True(result.IsSuccess);
            var modified = result.ModifiedPostOfficeTransaction.RootObjects;
            Assert.Equal("Baby", modified[0].FirstNameEn.Value);
            Assert.Equal(new[] { "Sara", "Haddad" }, new[] { modified[1].FirstNameEn.Value, modified[1].LastNameEn.Value });
        }
    }
}
