// Stand-in for the regulators' post offices: the SOAP 1.1 host (document/literal, as ASMX services
// answer) over HttpListener on 127.0.0.1. Each post office is an ISoapEndpoint registered under its
// own path, as is each service that is not SOAP (an IHttpEndpoint); any GET of an ISoapEndpoint's path
// (with "?wsdl" or without) answers a short description of the service there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PostOfficeServer
{
    /// <summary>
    /// One web service: answers the operation element of a request body with the response element.
    /// </summary>
    public interface ISoapEndpoint
    {
        XElement Invoke(XElement operation);
    }

    /// <summary>
    /// One service that is not SOAP: answers the HTTP request itself.
    /// </summary>
    public interface IHttpEndpoint
    {
        void Answer(HttpListenerContext context);
    }

    public class SoapServer : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, ISoapEndpoint> _endpoints = new Dictionary<string, ISoapEndpoint>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IHttpEndpoint> _httpEndpoints = new Dictionary<string, IHttpEndpoint>(StringComparer.OrdinalIgnoreCase);
        private Thread _thread;

        public SoapServer(int port)
        {
            Url = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        /// <summary>
        /// Serves the endpoint at the path (e.g. "doh/webservices.asmx", relative to Url).
        /// </summary>
        public void Register(string path, ISoapEndpoint endpoint)
        {
            _endpoints["/" + path.TrimStart('/')] = endpoint;
        }

        public void Register(string path, IHttpEndpoint endpoint)
        {
            _httpEndpoints["/" + path.TrimStart('/')] = endpoint;
        }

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
            if (_httpEndpoints.TryGetValue(context.Request.Url.AbsolutePath, out var httpEndpoint))
            {
                httpEndpoint.Answer(context);
                return;
            }

            string body;
            var status = 200;
            try
            {
                if (!_endpoints.TryGetValue(context.Request.Url.AbsolutePath, out var endpoint))
                {
                    throw new InvalidOperationException("No web service at " + context.Request.Url.AbsolutePath + ".");
                }

                if (context.Request.HttpMethod == "GET")
                {
                    body = Description(context.Request.Url);
                }
                else
                {
                    XDocument request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = XDocument.Load(reader);
                    }

                    var operation = request.Descendants(XName.Get("Body", SoapNamespace)).Elements().First();
                    body = Envelope(endpoint.Invoke(operation));
                }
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
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The WSDL of the service at the address: its name and its SOAP 1.1 port there.
        /// </summary>
        private static string Description(Uri url)
        {
            XNamespace wsdl = "http://schemas.xmlsoap.org/wsdl/";
            XNamespace soap = "http://schemas.xmlsoap.org/wsdl/soap/";
            var name = Path.GetFileNameWithoutExtension(url.AbsolutePath);
            return new XDocument(new XElement(wsdl + "definitions",
                new XAttribute(XNamespace.Xmlns + "wsdl", wsdl.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName),
                new XElement(wsdl + "service", new XAttribute("name", name),
                    new XElement(wsdl + "port", new XAttribute("name", name + "Soap"),
                        new XElement(soap + "address", new XAttribute("location", url.GetLeftPart(UriPartial.Path))))))).ToString(SaveOptions.DisableFormatting);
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
