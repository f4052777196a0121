/*
 * Manual proxy settings that turn into a proxy URI and optional network credentials.
 */
using System;
using System.Net;
using Galvelin.Connectivity.Common.Attributes;

namespace Galvelin.Connectivity.Common.Entities.Proxy
{
    public class ManualProxySettings
    {
        public string Address { get; set; }
        public int? Port { get; set; }
        public string UserName { get; set; }

        [LogIgnore]
        public string Password { get; set; }

        public bool BypassLocal { get; set; }

        public NetworkCredential GetCredentials()
        {
            // No user name means no credentials, even when a password is set.
            return string.IsNullOrWhiteSpace(UserName) ? null : new NetworkCredential(UserName, Password);
        }

        public Uri GetUri()
        {
            if (string.IsNullOrWhiteSpace(Address)) return null;

            var uriBuilder = new UriBuilder(Address);

            if (Port.HasValue)
                uriBuilder.Port = Port.Value;

            return uriBuilder.Uri;
        }
    }
}
