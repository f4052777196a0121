// Stand-in for the OBTATIA member registration web service (which can't be had here): a WCF-style
// SOAP 1.1 service (contract IMemberRegistration, namespace http://tempuri.org/) whose one operation
// stores an uploaded member registration file under the account and answers the id given to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace PostOfficeServer
{
    public class MemberRegistration : ISoapEndpoint
    {
        public const string Path = "dhpo/MemberRegistration.svc";
        public static readonly XNamespace Ns = "http://tempuri.org/";

        private readonly PostOfficeStore _accounts;
        private readonly object _lock = new object();
        private readonly List<StoredFile> _files = new List<StoredFile>();

        public MemberRegistration(PostOfficeStore accounts)
        {
            _accounts = accounts;
        }

        public XElement Invoke(XElement operation)
        {
            if (operation.Name != Ns + "UploadMemberRegistration")
            {
                throw new InvalidOperationException($"Operation '{operation.Name}' is not served.");
            }

            string Arg(string argument) => operation.Element(Ns + argument)?.Value;
            var account = _accounts.Authenticate(Arg("login"), Arg("pwd"));
            if (account == null)
            {
                return Answer(PostOfficeStore.LoginFailed, null, null, "Login failed: wrong login or password.");
            }

            var content = Convert.FromBase64String(Arg("fileContent") ?? string.Empty);
            if (content.Length == 0)
            {
                return Answer(PostOfficeStore.WrongParameter, null, null, "File content must be given.");
            }

            try
            {
                if (XDocument.Load(new MemoryStream(content)).Root.Element("Header") == null)
                {
                    throw new InvalidDataException("The file has no Header.");
                }
            }
            catch (Exception ex)
            {
                var error = "The file is not a readable member registration: " + ex.Message;
                return Answer(PostOfficeStore.ValidationErrors, null, Encoding.UTF8.GetBytes(error), error);
            }

            var file = new StoredFile { Id = Guid.NewGuid().ToString("N"), Content = content, UploadedBy = account.Login };
            lock (_lock)
            {
                _files.Add(file);
            }

            return Answer(PostOfficeStore.Success, file.Id, null, null);
        }

        /// <summary>
        /// The response element: Result first, then FileId, ErrorReport and ErrorMessage when given.
        /// </summary>
        private static XElement Answer(int result, string fileId, byte[] errorReport, string errorMessage)
        {
            var answer = new XElement(Ns + "UploadMemberRegistrationResult", new XElement(Ns + "Result", result));
            if (fileId != null)
            {
                answer.Add(new XElement(Ns + "FileId", fileId));
            }

            if (errorReport != null)
            {
                answer.Add(new XElement(Ns + "ErrorReport", Convert.ToBase64String(errorReport)));
            }

            if (errorMessage != null)
            {
                answer.Add(new XElement(Ns + "ErrorMessage", errorMessage));
            }

            return new XElement(Ns + "UploadMemberRegistrationResponse", answer);
        }
    }
}
