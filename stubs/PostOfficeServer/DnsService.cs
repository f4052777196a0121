// Stand-in for the maker's DNS service (which can't be had here): answers IDNService.Ping, the
// call Galvelin.Common's RequestManager makes at the end of each error-report run, as basicHttpBinding sends it
// (SOAP 1.1, namespace http://tempuri.org/). A ping without a licence key is refused with a fault.
using System;
using System.Xml.Linq;

namespace PostOfficeServer
{
    public class DnsService : ISoapEndpoint
    {
        public const string Path = "dns/DNService.svc";
        public static readonly XNamespace Ns = "http://tempuri.org/";

        public XElement Invoke(XElement operation)
        {
            if (operation.Name != Ns + "Ping")
            {
                throw new InvalidOperationException($"Operation '{operation.Name}' is not served.");
            }

            if (string.IsNullOrWhiteSpace((string)operation.Element(Ns + "licenseKey")))
            {
                throw new InvalidOperationException("A ping must name its licence key.");
            }

            return new XElement(Ns + "PingResponse");
        }
    }
}
