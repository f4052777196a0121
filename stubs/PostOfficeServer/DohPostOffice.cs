// Stand-in for the DoH post office (Shafafiya) web service, V2 and V3 alike: every operation takes
// login and pwd first and answers its int result first (0 success, -1 login failed, ...). V3 adds
// TransactionID to the upload answer and SenderID to the new-transactions calls; V2 clients skip
// what they don't know. The DRG grouper is not rebuilt: the DRG calls answer that it is busy. An
// upload refused for its content answers, beside the message, the error report the client reads: a
// CSV of the errors (Type, Error Text), zipped unless the post office answers it plain (DHPO).
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Galvelin.Connect;

namespace PostOfficeServer
{
    public class DohPostOffice : ISoapEndpoint
    {
        public const string Path = "doh/webservices.asmx";
        public static readonly XNamespace Ns = "https://www.shafafiya.org/v2/";

        private const string SearchDateFormat = "dd/MM/yyyy HH:mm:ss";
        private const string GrouperUnavailable = "The DRG grouper is not available.";

        private readonly PostOfficeStore _store;
        private readonly bool _zipReport;

        public DohPostOffice(PostOfficeStore store, bool zipReport = true)
        {
            _store = store;
            _zipReport = zipReport;
        }

        public XElement Invoke(XElement operation)
        {
            var name = operation.Name.LocalName;
            string Arg(string argument) => operation.Element(Ns + argument)?.Value;
            int IntArg(string argument) => XmlConvert.ToInt32(Arg(argument));

            var account = _store.Authenticate(Arg("login"), Arg("pwd"));
            if (account == null)
            {
                return Answer(name, PostOfficeStore.LoginFailed, "errorMessage", "Login failed: wrong login or password.");
            }

            try
            {
                switch (name)
                {
                    case "UploadTransaction":
                        var uploaded = _store.Upload(account, Arg("fileName"), Convert.FromBase64String(Arg("fileContent") ?? string.Empty));
                        return Answer(name, PostOfficeStore.Success, "TransactionID", uploaded.Id);
                    case "SearchTransactions":
                        var found = _store.Search(account, new SearchCriteria
                        {
                            Direction = IntArg("direction"),
                            CallerLicenses = Arg("callerLicense"),
                            EPartner = Arg("ePartner"),
                            TransactionType = IntArg("transactionID"),
                            Status = IntArg("transactionStatus"),
                            FileName = Arg("transactionFileName"),
                            From = ReadDate(Arg("transactionFromDate")),
                            To = ReadDate(Arg("transactionToDate")),
                            MinRecordCount = IntArg("minRecordCount"),
                            MaxRecordCount = IntArg("maxRecordCount")
                        });
                        return Answer(name, PostOfficeStore.Success, "foundTransactions", PostOfficeStore.ToFilesXml(found));
                    case "DownloadTransactionFile":
                        var file = _store.Find(account, Arg("fileId"));
                        return Answer(name, PostOfficeStore.Success, "fileName", file.Name, "file", Convert.ToBase64String(file.Content));
                    case "SetTransactionDownloaded":
                        _store.SetDownloaded(account, Arg("fileId"));
                        return Answer(name, PostOfficeStore.Success);
                    case "GetNewTransactions":
                        var newFiles = _store.GetNewTransactions(account, Arg("SenderID"), 0);
                        return Answer(name, PostOfficeStore.Success, "xmlTransactions", PostOfficeStore.ToFilesXml(newFiles));
                    case "CheckForNewPriorAuthorizationTransactions":
                        var anyNew = _store.GetNewTransactions(account, Arg("SenderID"), (int)TransactionTypeEnum.PriorAuthorization).Any();
                        return Answer(name, anyNew ? PostOfficeStore.Success : PostOfficeStore.NoPriorAuthorizationAvailable);
                    case "GetNewPriorAuthorizationTransactions":
                        var authorizations = _store.GetNewTransactions(account, Arg("SenderID"), (int)TransactionTypeEnum.PriorAuthorization);
                        return Answer(name, authorizations.Count > 0 ? PostOfficeStore.Success : PostOfficeStore.NoPriorAuthorizationAvailable,
                            "foundTransactions", PostOfficeStore.ToFilesXml(authorizations));
                    case "AddDRGToEClaim":
                    case "GetDRGDetails":
                        return Answer(name, PostOfficeStore.DrgGrouperBusy, "errorMessage", GrouperUnavailable);
                    default:
                        throw new InvalidOperationException($"Operation '{name}' is not served.");
                }
            }
            catch (PostOfficeException ex)
            {
                var report = name == "UploadTransaction" && ex.Code == PostOfficeStore.ValidationErrors ? ErrorReport(ex.Message) : null;
                return Answer(name, ex.Code, "errorMessage", ex.Message, "errorReport", report);
            }
        }

        /// <summary>
        /// The error report of a refused upload in base64: a CSV of its one error, zipped when _zipReport.
        /// </summary>
        private string ErrorReport(string error)
        {
            var csv = Encoding.UTF8.GetBytes("Type,Error Text\r\nError,\"" + error.Replace("\"", "\"\"") + "\"\r\n");
            if (!_zipReport)
            {
                return Convert.ToBase64String(csv);
            }

            using (var zipped = new MemoryStream())
            {
                using (var archive = new ZipArchive(zipped, ZipArchiveMode.Create))
                using (var entry = archive.CreateEntry("ErrorReport.csv").Open())
                {
                    entry.Write(csv, 0, csv.Length);
                }

                return Convert.ToBase64String(zipped.ToArray());
            }
        }

        private static DateTime? ReadDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            if (!DateTime.TryParseExact(value, SearchDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                throw new PostOfficeException(PostOfficeStore.WrongParameter, $"Date '{value}' must be written as {SearchDateFormat}.");
            }

            return date;
        }

        /// <summary>
        /// The response element: the result first, then the named values in the order given
        /// (the order of the operation's response), null values left out.
        /// </summary>
        private static XElement Answer(string operation, int result, params string[] namesAndValues)
        {
            var response = new XElement(Ns + (operation + "Response"), new XElement(Ns + (operation + "Result"), result));
            for (var i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                if (namesAndValues[i + 1] != null)
                {
                    response.Add(new XElement(Ns + namesAndValues[i], namesAndValues[i + 1]));
                }
            }

            return response;
        }
    }
}
