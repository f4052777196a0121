/*
 * Builds and adjusts the WCF binding used by the SOAP client. GetDefaultHttpBinding creates a
 * BasicHttpBinding with its size quotas raised. UpdateSecurityMode then applies the chosen
 * security mode and TLS versions, but only when the endpoint uses https.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using System.Net;
using System.Xml;

namespace Galvelin.Connectivity.Core.WebServices.Static
{
    internal static class HttpBindingHelper
    {
        #region Methods

        public static Binding GetDefaultHttpBinding()
        {
            // Sizes at int.MaxValue lift the WCF limits (65536 bytes per message by default), so
            // large file payloads in replies are not rejected; MaxDepth stays at 32.
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxDepth = 32,
                    MaxStringContentLength = int.MaxValue
                }
            };

            return binding;
        }

        public static void UpdateSecurityMode(BasicHttpBinding bindingToUpdate, Uri serviceUrl, BasicHttpSecurityMode securityMode)
        {
            "Create binding object based on security mode".ToLog(Level.Debug);

            // A null URL gives a null scheme, so it also takes this early return and leaves the
            // binding unchanged.
            if (serviceUrl?.Scheme != Uri.UriSchemeHttps)
            {
                "URL is not https scheme, skip security mode updating.".ToLog(Level.Debug);
                return;
            }

            // This null test comes after the scheme check, so a null binding with an http URL
            // returns quietly. The exception type suits callers that get the binding through an
            // as-cast.
            if (bindingToUpdate == null)
            {
                throw new InvalidCastException("Unexpected error occured. HttpBinding cannot be cast to BasicHttpBinding.");
            }

            $"URL type is https and binding type has Security option -> '{ securityMode }'".ToLog(Level.Debug);

            // Transport security asks for no client or proxy credentials, so authentication is
            // left to the message contents.
            bindingToUpdate.Security = new BasicHttpSecurity
            {
                Mode = securityMode,
                Transport = new HttpTransportSecurity
                {
                    ClientCredentialType = HttpClientCredentialType.None,
                    ProxyCredentialType = HttpProxyCredentialType.None
                }
            };

            "TLS version setup as 1.1 - 1.2".ToLog(Level.Debug);
            // ServicePointManager is process-wide, so this replaces the allowed protocols for
            // every HTTP connection in the process, leaving only TLS 1.1 and 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        #endregion
    }
}
