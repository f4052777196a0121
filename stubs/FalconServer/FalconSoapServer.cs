// Stand-in for the Falcon web service: the SOAP 1.1 endpoint (document/literal, as an ASMX
// service answers) over HttpListener on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace FalconServer
{
    public class FalconSoapServer : IDisposable
    {
        public const string ServiceNamespace = "http://tempuri.org/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly CodeSetStore _store;
        private Thread _thread;

        public FalconSoapServer(int port, CodeSetStore store)
        {
            _store = store;
            Url = $"http://127.0.0.1:{port}/FalconWebService.asmx";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public string Url { get; }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                new Thread(() => Answer(context)) { IsBackground = true }.Start();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            var status = 200;
            try
            {
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = XDocument.Load(reader);
                }

                body = GetUpdates(request.Descendants(XName.Get("Body", SoapNamespace)).Elements().First());
            }
            catch (Exception ex)
            {
                status = 500;
                body = Fault(ex.GetBaseException().Message);
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.KeepAlive = false;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            try
            {
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client hung up while the answer was written: this request ends, the server goes on.
                context.Response.Abort();
            }
        }

        private string GetUpdates(XElement operation)
        {
            if (operation.Name.LocalName != "GetUpdates")
            {
                throw new InvalidOperationException("Unknown operation " + operation.Name.LocalName + ".");
            }

            string Argument(string name) => operation.Elements().First(x => x.Name.LocalName == name).Value;

            var updates = _store.GetUpdates(
                XmlConvert.ToInt32(Argument("codingFileId")),
                XmlConvert.ToDateTime(Argument("fromDate"), XmlDateTimeSerializationMode.Unspecified),
                XmlConvert.ToInt32(Argument("pageNumber")),
                XmlConvert.ToInt32(Argument("pageSize")),
                XmlConvert.ToBoolean(Argument("isCodeFileExisted")));

            XNamespace ns = ServiceNamespace;
            var result = new XElement(ns + "GetUpdatesResult",
                updates.Select(x => new XElement(ns + "CodeUpdate",
                    new XElement(ns + "Code", x.Code),
                    new XElement(ns + "Value", Convert.ToBase64String(x.Value)),
                    new XElement(ns + "CodingFileId", XmlConvert.ToString(x.CodingFileId)),
                    new XElement(ns + "ModificationFlag", x.ModificationFlag),
                    new XElement(ns + "UpdateEnd", XmlConvert.ToString(x.UpdateEnd, XmlDateTimeSerializationMode.Unspecified)))));

            return Envelope(new XElement(ns + "GetUpdatesResponse", result));
        }

        private static string Fault(string message)
        {
            XNamespace soap = SoapNamespace;
            return Envelope(new XElement(soap + "Fault",
                new XElement("faultcode", "soap:Server"),
                new XElement("faultstring", message)));
        }

        private static string Envelope(XElement content)
        {
            XNamespace soap = SoapNamespace;
            return new XDocument(new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
                new XElement(soap + "Body", content))).ToString(SaveOptions.DisableFormatting);
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
