// Stand-in for the maker's Wolverine REST validation service (which can't be had here): a posted
// transaction file (header FileName; the XML names its own encoding) is read with the project's own XML reading of its
// regulator and checked by Wolverine.Rules's validator for that transaction type, as the program checks it. The
// answer carries the validator's code (header ValidationStatusCode, with Description when not 0) and
// its errors as a JSON list in the body (header Encoding); a file that can't be read answers the
// validation-errors code with the reason.
using System;
using System.IO;
using System.Net;
using System.Text;
using Galvelin.Connect;
using Galvelin.Connect.Aladdin.Services.Xml.Repositories;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Repositories;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;
using Newtonsoft.Json;
using Wolverine.Rules.Haad.Services;
using Wolverine.Rules.KSA.Services;
using Wolverine.Rules.OBTATIA.Services;

namespace PostOfficeServer
{
    public class WolverineValidation : IHttpEndpoint
    {
        public const string DohPath = "wolverine/doh/validate";
        public const string ObtatiaPath = "wolverine/obtatia/validate";
        public const string KsaPath = "wolverine/ksa/validate";

        private readonly Func<XmlRepositoryFactory> _reader;
        private readonly Func<PostOfficeTransaction, ValidationResult> _validator;

        private WolverineValidation(Func<XmlRepositoryFactory> reader, Func<PostOfficeTransaction, ValidationResult> validator)
        {
            _reader = reader;
            _validator = validator;
        }

        public static WolverineValidation Doh()
        {
            return new WolverineValidation(() => new XmlRepositoryFactory(), t => HaadTransactionValidator.Validate(t as DohPostOfficeTransaction));
        }

        public static WolverineValidation Obtatia()
        {
            return new WolverineValidation(() => new ObtatiaXmlRepositoryFactory(), t => ObtatiaTransactionValidator.Validate(t as ObtatiaPostOfficeTransaction));
        }

        public static WolverineValidation Ksa()
        {
            return new WolverineValidation(() => new KsaXmlRepositoryFactory(), t => KsaTransactionValidator.Validate(t as KsaPostOfficeTransaction));
        }

        public void Answer(HttpListenerContext context)
        {
            ValidationResult result;
            try
            {
                var content = new MemoryStream();
                context.Request.InputStream.CopyTo(content);
                var transaction = _reader().GetTransaction(content.ToArray(), context.Request.Headers["FileName"]);
                result = _validator(transaction) ?? throw new InvalidOperationException("The file is not a transaction of this regulator.");
            }
            catch (Exception ex)
            {
                result = new ValidationResult { Code = PostOfficeStore.ValidationErrors, Description = "The file is not a readable transaction: " + ex.GetBaseException().Message };
            }

            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result.ErrorCollection?.ValidationErrors));
            context.Response.Headers["ValidationStatusCode"] = result.Code.ToString();
            if (result.Code != 0)
            {
                context.Response.Headers["Description"] = result.Description?.Replace("\r", " ").Replace("\n", " ");
            }

            context.Response.Headers["Encoding"] = Encoding.UTF8.WebName;
            context.Response.KeepAlive = false;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
