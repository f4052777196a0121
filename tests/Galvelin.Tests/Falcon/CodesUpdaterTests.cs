/*
 * Tests the codes updater against a local Falcon SOAP server that FalconStandIn starts with chosen
 * shipped code set files. Each test first deletes the local .dat file of every code type it
 * updates, so the update starts from nothing. It then runs the update, waits for its end event,
 * and opens the written code sets through CodesRepository to check versions, dates and codes. The
 * served files live in a folder of the FalconStandIn instance, removed in Dispose, while the .dat
 * files go to the program's data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Falcon;
using Falcon.Exceptions;
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Shafafiya.Extensions;
using Galvelin.Common.Templates;
using Xunit;

namespace Galvelin.Tests.Falcon
{
    /// <summary>
    /// The codes update as MainPresenter drives it (UpdateStart, then the updater's events), against the
    /// Falcon stand-in on a free 127.0.0.1 port. The code set files live in the program's data folder.
    /// </summary>
    public class CodesUpdaterTests : IDisposable
    {
        private readonly FalconStandIn _falcon = new FalconStandIn();
        private string _dataFolder => _falcon.DataFolder;

        [Fact]
        public void FirstUpdateFillsLicencesThatTheLicenceChecksAnswer()
        {
            var url = StartServer("DC8.json", "DC12.json");
            DeleteCodeSets(CodeTypeEnum.PayerLicense, CodeTypeEnum.TpaLicense);

            var outcome = RunUpdate(url, CodeTypeEnum.PayerLicense, CodeTypeEnum.TpaLicense);

            Assert.Equal("successful", outcome);
            var payers = OpenCodeSet(CodeTypeEnum.PayerLicense);
            Assert.Equal(4, payers.GetVersion());
            // The stored update date must fall between one day and five minutes ago and exactly
            // one day ago.
            Assert.InRange(payers.GetLastUpdateDate().Value, DateTimeHelper.LocalDateTime.AddDays(-1).AddMinutes(-5), DateTimeHelper.LocalDateTime.AddDays(-1));
            Assert.Equal(4, OpenCodeSet(CodeTypeEnum.TpaLicense).GetVersion());

            // The licence extensions read the filled code sets: A001 exists, A002 carries a
            // changed description, and A003 and T999 are absent.
            Assert.True("A001".IsShafafiyaPayerLicense());
            Assert.Equal("Payer A002 (renamed)", "A002".ToShafafiyaPayerLicense().Description);
            Assert.False("A003".IsShafafiyaPayerLicense());
            Assert.True("T003".IsShafafiyaTpaLicense());
            Assert.False("T999".IsShafafiyaTpaLicense());
        }

        [Fact]
        public void SecondUpdateAppliesOnlyNewerChangesAndRemovals()
        {
            var url = StartServer("DC7.json");
            DeleteCodeSets(CodeTypeEnum.Hcpcs);
            Assert.Equal("successful", RunUpdate(url, CodeTypeEnum.Hcpcs));

            var now = DateTimeHelper.LocalDateTime;
            // Written after the first update and served from the same folder. A0021 is changed two
            // minutes ago; A4206 is removed and G0008 added one minute ago. A9270 is added ten
            // days ago, which the asserts show is not applied.
            File.WriteAllText(Path.Combine(_dataFolder, "DC7-later.json"), "{ \"codingFileId\": 7, \"updates\": [" +
                Update("A0021", "Changed", now.AddMinutes(-2), "Ambulance service, changed") + "," +
                Update("A4206", "Removed", now.AddMinutes(-1), null) + "," +
                Update("G0008", "Added", now.AddMinutes(-1), "Flu vaccine administration") + "," +
                Update("A9270", "Added", now.AddDays(-10), "Non-covered item") + "] }");

            Assert.Equal("successful", RunUpdate(url, CodeTypeEnum.Hcpcs));

            var codes = OpenCodeSet(CodeTypeEnum.Hcpcs);
            Assert.Equal("Ambulance service, changed", codes.GetCode("A0021").Description);
            Assert.False(codes.IsCodeValid("A4206"));
            Assert.True(codes.IsCodeValid("G0008"));
            Assert.False(codes.IsCodeValid("A9270"));
            // The newest updateEnd, one minute ago, becomes the last update date; the one-second
            // tolerance covers the fractional seconds that Update's format drops.
            Assert.Equal(now.AddMinutes(-1), codes.GetLastUpdateDate().Value, TimeSpan.FromSeconds(1));
            Assert.Equal(4, codes.GetVersion());
        }

        [Fact]
        public void FailingServiceRaisesUpdateFailedWithTheError()
        {
            var url = StartServer();
            // Served alongside no shipped files; the failing Cpt update ends in a FaultException
            // wrapped by the updater.
            File.WriteAllText(Path.Combine(_dataFolder, "broken.json"), "this is no code set");
            DeleteCodeSets(CodeTypeEnum.Cpt);

            AggregateException error = null;
            var outcome = RunUpdate(url, new[] { CodeTypeEnum.Cpt }, e => error = e);

            Assert.StartsWith("failed", outcome);
            // The failure arrives as one FailedOperationException whose inner exception is the
            // SOAP fault.
            var failure = Assert.IsType<FailedOperationException>(Assert.Single(error.InnerExceptions));
            Assert.IsAssignableFrom<FaultException>(failure.InnerException);
            Assert.False(File.Exists(Path.Combine(CommonConstants.PATH_TO_DATA_FILES, "DC2.dat")));
        }

        /// <summary>
        /// Opens the code type's repository with its mapped connection details and a protobuf
        /// serializer for DefaultCode.
        /// </summary>
        private static CodesRepository<DefaultCode> OpenCodeSet(CodeTypeEnum codeType)
        {
            return new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(codeType).ToDbInfrastructure(),
                new ProtobufServiceCompact<DefaultCode>());
        }

        private static void DeleteCodeSets(params CodeTypeEnum[] codeTypes)
        {
            foreach (var codeType in codeTypes)
            {
                // The file name is the code type's collection name plus ".dat"; File.Delete does
                // nothing when the file is missing.
                File.Delete(Path.Combine(CommonConstants.PATH_TO_DATA_FILES, CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER[codeType] + ".dat"));
            }
        }

        /// <summary>
        /// Builds one JSON update entry. The value object is added only when a description is
        /// given, so a Removed entry has none. updateEnd is written to the second with no zone. The
        /// description is inserted as is, so it must not contain a quote.
        /// </summary>
        private static string Update(string code, string flag, DateTime updateEnd, string description)
        {
            var value = description == null ? string.Empty : $", \"value\": {{ \"Description\": \"{description}\" }}";
            return $"{{ \"code\": \"{code}\", \"flag\": \"{flag}\", \"updateEnd\": \"{updateEnd:yyyy-MM-ddTHH:mm:ss}\"{value} }}";
        }

        private string StartServer(params string[] shippedCodeSets) => _falcon.Start(shippedCodeSets);

        /// <summary>
        /// Ignores failures; only the outcome text is returned.
        /// </summary>
        private static string RunUpdate(string url, params CodeTypeEnum[] codeTypes) => FalconStandIn.RunUpdate(url, codeTypes, e => { });

        private static string RunUpdate(string url, CodeTypeEnum[] codeTypes, Action<AggregateException> onFailed) => FalconStandIn.RunUpdate(url, codeTypes, onFailed);

        public void Dispose() => _falcon.Dispose();
    }
}
