// Stand-in for the regulators' post offices: the accounts and the transaction files uploaded to
// them, kept in memory. Uploads are read for their Header (sender, receiver, date, record count)
// and their root element (the transaction type); searches, downloads and the downloaded mark work
// on what was uploaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Connect;

namespace PostOfficeServer
{
    public class PostOfficeStore
    {
        // Reply codes of the post office web services.
        public const int Success = 0;
        public const int NoPriorAuthorizationAvailable = 2;
        public const int LoginFailed = -1;
        public const int ValidationErrors = -2;
        public const int WrongParameter = -3;
        public const int FileNotFound = -6;
        public const int TransactionNotSupported = -7;
        public const int DrgGrouperBusy = -8;

        public const string HeaderDateFormat = "dd/MM/yyyy HH:mm";

        private readonly object _lock = new object();
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly List<StoredFile> _files = new List<StoredFile>();

        /// <summary>
        /// The most files one search answers (the post office's page size).
        /// </summary>
        public int SearchLimit { get; set; } = 500;

        public void AddAccount(string login, string password, IEnumerable<string> licenses)
        {
            lock (_lock)
            {
                _accounts[login] = new Account { Login = login, Password = password, Licenses = new HashSet<string>(licenses, StringComparer.OrdinalIgnoreCase) };
            }
        }

        /// <summary>
        /// The account of the login, or null when the login is unknown or the password is wrong.
        /// </summary>
        public Account Authenticate(string login, string password)
        {
            lock (_lock)
            {
                return login != null && _accounts.TryGetValue(login, out var account) && account.Password == password ? account : null;
            }
        }

        /// <summary>
        /// Stores an uploaded file (XML, or a zip holding it) under the account; throws
        /// PostOfficeException with the reply code when the file is refused.
        /// </summary>
        public StoredFile Upload(Account account, string fileName, byte[] content)
        {
            if (string.IsNullOrWhiteSpace(fileName) || content == null || content.Length == 0)
            {
                throw new PostOfficeException(WrongParameter, "File name and file content must be given.");
            }

            XDocument document;
            try
            {
                document = XDocument.Load(new MemoryStream(ReadTransactionXml(content)));
            }
            catch (Exception ex)
            {
                throw new PostOfficeException(ValidationErrors, "The file is not a readable transaction: " + ex.Message);
            }

            var root = document.Root;
            if (!Enum.TryParse(root.Name.LocalName.Replace(".", string.Empty), true, out TransactionTypeEnum type) || type == TransactionTypeEnum.None)
            {
                throw new PostOfficeException(TransactionNotSupported, $"Transaction '{root.Name.LocalName}' is not supported.");
            }

            var header = root.Element("Header") ?? throw new PostOfficeException(ValidationErrors, "The transaction has no Header.");
            var senderId = header.Element("SenderID")?.Value;
            var receiverId = header.Element("ReceiverID")?.Value;
            if (string.IsNullOrWhiteSpace(senderId) || string.IsNullOrWhiteSpace(receiverId))
            {
                throw new PostOfficeException(ValidationErrors, "Header.SenderID and Header.ReceiverID must be given.");
            }

            if (account.Licenses.Count > 0 && !account.Licenses.Contains(senderId))
            {
                throw new PostOfficeException(ValidationErrors, $"Header.SenderID '{senderId}' is not a licence of login '{account.Login}'.");
            }

            if (!DateTime.TryParseExact(header.Element("TransactionDate")?.Value, HeaderDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var transactionDate))
            {
                throw new PostOfficeException(ValidationErrors, $"Header.TransactionDate must be written as {HeaderDateFormat}.");
            }

            if (!int.TryParse(header.Element("RecordCount")?.Value, out var recordCount) || recordCount != root.Elements().Count() - 1)
            {
                throw new PostOfficeException(ValidationErrors, "Header.RecordCount does not match the records of the transaction.");
            }

            var file = new StoredFile
            {
                Id = Guid.NewGuid().ToString("N"),
                Name = fileName,
                Content = content,
                SenderId = senderId,
                ReceiverId = receiverId,
                RecordCount = recordCount,
                TransactionDate = transactionDate,
                TransactionType = (int)type,
                UploadedBy = account.Login
            };

            lock (_lock)
            {
                _files.Add(file);
            }

            return file;
        }

        /// <summary>
        /// Files sent by the account (direction 1) and/or received by its licences (direction 2)
        /// that meet the criteria, oldest first, at most SearchLimit of them.
        /// </summary>
        public IList<StoredFile> Search(Account account, SearchCriteria criteria)
        {
            if ((criteria.Direction & 3) == 0 || (criteria.Direction & ~3) != 0)
            {
                throw new PostOfficeException(WrongParameter, $"Direction {criteria.Direction} is not known.");
            }

            var callerLicenses = SplitList(criteria.CallerLicenses);
            var partners = SplitList(criteria.EPartner);
            bool Sent(StoredFile f) => (criteria.Direction & 1) != 0 && f.UploadedBy.Equals(account.Login, StringComparison.OrdinalIgnoreCase)
                                       && (callerLicenses == null || callerLicenses.Contains(f.SenderId))
                                       && (partners == null || partners.Contains(f.ReceiverId));
            bool Received(StoredFile f) => (criteria.Direction & 2) != 0 && IsReceivedBy(account, f)
                                           && (callerLicenses == null || callerLicenses.Contains(f.ReceiverId))
                                           && (partners == null || partners.Contains(f.SenderId));

            lock (_lock)
            {
                return _files.Where(f => Sent(f) || Received(f))
                    .Where(f => criteria.TransactionType <= 0 || (f.TransactionType & criteria.TransactionType) != 0)
                    .Where(f => criteria.Status <= 0 || (criteria.Status & (f.IsDownloaded ? 2 : 1)) != 0)
                    .Where(f => string.IsNullOrEmpty(criteria.FileName) || f.Name.IndexOf(criteria.FileName, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Where(f => (criteria.From == null || f.TransactionDate >= criteria.From) && (criteria.To == null || f.TransactionDate <= criteria.To))
                    .Where(f => (criteria.MinRecordCount <= 0 || f.RecordCount >= criteria.MinRecordCount) && (criteria.MaxRecordCount <= 0 || f.RecordCount <= criteria.MaxRecordCount))
                    .OrderBy(f => f.TransactionDate)
                    .Take(SearchLimit)
                    .ToList();
            }
        }

        /// <summary>
        /// Files received by the account's licences and not yet downloaded, optionally only from
        /// one sender and of some transaction types.
        /// </summary>
        public IList<StoredFile> GetNewTransactions(Account account, string senderId, int transactionType)
        {
            lock (_lock)
            {
                return _files.Where(f => !f.IsDownloaded && IsReceivedBy(account, f))
                    .Where(f => string.IsNullOrEmpty(senderId) || f.SenderId.Equals(senderId, StringComparison.OrdinalIgnoreCase))
                    .Where(f => transactionType <= 0 || (f.TransactionType & transactionType) != 0)
                    .OrderBy(f => f.TransactionDate)
                    .ToList();
            }
        }

        /// <summary>
        /// A file the account sent or received; throws FileNotFound otherwise.
        /// </summary>
        public StoredFile Find(Account account, string fileId)
        {
            lock (_lock)
            {
                return _files.FirstOrDefault(f => f.Id == fileId && (f.UploadedBy.Equals(account.Login, StringComparison.OrdinalIgnoreCase) || IsReceivedBy(account, f)))
                       ?? throw new PostOfficeException(FileNotFound, $"File '{fileId}' is not found.");
            }
        }

        public void SetDownloaded(Account account, string fileId)
        {
            var file = Find(account, fileId);
            lock (_lock)
            {
                file.IsDownloaded = true;
            }
        }

        /// <summary>
        /// The search answer of the post offices: one File element per file.
        /// </summary>
        public static string ToFilesXml(IEnumerable<StoredFile> files)
        {
            return new XElement("Files", files.Select(f => new XElement("File",
                new XAttribute("FileID", f.Id),
                new XAttribute("FileName", f.Name),
                new XAttribute("SenderID", f.SenderId),
                new XAttribute("ReceiverID", f.ReceiverId),
                new XAttribute("RecordCount", f.RecordCount),
                new XAttribute("IsDownloaded", f.IsDownloaded ? "true" : "false"),
                new XAttribute("TransactionDate", f.TransactionDate.ToString(HeaderDateFormat, CultureInfo.InvariantCulture)),
                new XAttribute("FileType", "Transaction File")))).ToString(SaveOptions.DisableFormatting);
        }

        private static bool IsReceivedBy(Account account, StoredFile file)
        {
            return account.Licenses.Contains(file.ReceiverId);
        }

        private static HashSet<string> SplitList(string list)
        {
            var items = (list ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            return items.Count == 0 ? null : new HashSet<string>(items, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The XML of an uploaded file: the file itself, or the first XML entry of a zip.
        /// </summary>
        private static byte[] ReadTransactionXml(byte[] content)
        {
            if (content.Length < 2 || content[0] != (byte)'P' || content[1] != (byte)'K')
            {
                return content;
            }

            using (var archive = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read))
            {
                var entry = archive.Entries.FirstOrDefault(e => e.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) ?? archive.Entries.First();
                using (var stream = entry.Open())
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    return buffer.ToArray();
                }
            }
        }
    }

    public class Account
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public HashSet<string> Licenses { get; set; }
    }

    public class StoredFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public byte[] Content { get; set; }
        public string SenderId { get; set; }
        public string ReceiverId { get; set; }
        public int RecordCount { get; set; }
        public DateTime TransactionDate { get; set; }
        public int TransactionType { get; set; }
        public string UploadedBy { get; set; }
        public bool IsDownloaded { get; set; }
    }

    public class SearchCriteria
    {
        public int Direction { get; set; }
        public string CallerLicenses { get; set; }
        public string EPartner { get; set; }
        public int TransactionType { get; set; }
        public int Status { get; set; }
        public string FileName { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public int MinRecordCount { get; set; }
        public int MaxRecordCount { get; set; }
    }

    /// <summary>
    /// A request the post office refuses, with its reply code.
    /// </summary>
    public class PostOfficeException : Exception
    {
        public PostOfficeException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }
}
