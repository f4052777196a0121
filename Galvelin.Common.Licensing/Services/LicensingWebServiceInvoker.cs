/*
 * Calls the remote licensing SOAP service for the server date and for key validation, encrypting
 * each validation exchange. Initialize must run first to build the SOAP client for the given URI
 * and proxy. ValidateOnServer creates two fresh symmetric keys per call, encrypts the credentials,
 * OS version and license key with them, and sends the keys themselves encrypted by the asymmetric
 * service. The reply carries its own encrypted key pair, which is decrypted and used to decrypt
 * the JSON validation status. Dispose releases the SOAP client.
 */
using System;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.LicensingWebService;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Services.CryptoServices;
using System.Net;
using Newtonsoft.Json;

namespace Galvelin.Common.Licensing.Services
{
    /// <summary>
    /// Implementation of ILicensingWebService via LicensingWebServiceSoapClient.
    /// </summary>
    public class LicensingWebServiceInvoker : ILicensingWebService, IDisposable
    {
        private readonly ICryptoAuthService _cryptoAuthService;
        private readonly IAsymCryptoService _asymCryptoService;
        /// <summary>
        /// Created by Initialize; GetServerDate, ValidateOnServer and Dispose all use it.
        /// </summary>
        private LicensingWebServiceSoapClient _licensingWebServiceSoapClient;
        private static readonly string COMMUNICATION_ENCRYPTION_KEY = "<COMMUNICATION_PUBLIC_KEY>";
        private static readonly string ADMINISTRATION_ENCRYPTION_KEY = "<ADMINISTRATION_PRIVATE_KEY>";
        private static readonly string USERNAME = "<SERVICE_USERNAME>";
        private static readonly string PASSWORD = "<SERVICE_PASSWORD>";

        public LicensingWebServiceInvoker(ICryptoAuthService cryptoAuthService, IAsymCryptoService asymCryptoService)
        {
            _cryptoAuthService = cryptoAuthService;
            _asymCryptoService = asymCryptoService;
        }

        /// <summary>
        /// Initializes the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="proxy">The proxy.</param>
        public void Initialize(Uri uri, IWebProxy proxy = null)
        {
            uri.ThrowIfNull();
            // HTTPS URIs get transport security; any other scheme is sent without it.
            var security = uri.Scheme == Uri.UriSchemeHttps ?
                BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
            var httpBinding = new BasicHttpBinding(security);
            var endpointAddress = new EndpointAddress(uri);
            _licensingWebServiceSoapClient = new LicensingWebServiceSoapClient(httpBinding, endpointAddress);
            // Sets the process-wide default proxy, the same global setting LicenseManager assigns
            // before its reachability probe.
            WebRequest.DefaultWebProxy = proxy;
        }

        /// <summary>
        /// Gets the server date.
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerDate()
        {
            // Needs Initialize first, because the client is only created there.
            return _licensingWebServiceSoapClient.GetServerDate();
        }

        /// <summary>
        /// Validates the on server.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        /// <returns></returns>
        public ValidationResult ValidateOnServer(string licenseKey)
        {
            //arranged
            var communicationKey = _cryptoAuthService.GenerateKey();
            // Every Encrypt call below takes both keys, and both are sent in the header so the
            // server can decrypt the body.
            var authKey = _cryptoAuthService.GenerateKey();
            string osVersion = Environment.OSVersion.Version.ToString();
            var authHeader = new AuthHeader
            {
                Username = _cryptoAuthService.Encrypt(USERNAME, communicationKey, authKey),
                Password = _cryptoAuthService.Encrypt(PASSWORD, communicationKey, authKey),
                Session = EncryptKey(communicationKey),
                Auth = EncryptKey(authKey),
                OsVersion = string.IsNullOrWhiteSpace(osVersion) ? null : _cryptoAuthService.Encrypt(osVersion, communicationKey, authKey),
            };

            //acted
            LicensingWebService.ValidationResult validationResult = _licensingWebServiceSoapClient.ValidateOnServer(
                authHeader, _cryptoAuthService.Encrypt(licenseKey, communicationKey, authKey));

            //assert
            byte[] newCommunicationKey = DecryptKey(validationResult.Session);
            // The reply uses its own key pair, decrypted with the administration key, not the keys
            // sent in this request.
            byte[] newAuthKey = DecryptKey(validationResult.Auth);
            string json = _cryptoAuthService.Decrypt(
                validationResult.ValidationStatus, newCommunicationKey, newAuthKey);
            // The decrypted JSON is deserialized directly into the entity ValidationResult that
            // LicenseManager returns.
            return JsonConvert.DeserializeObject<ValidationResult>(json);
        }

        /// <summary>
        /// Releases all resources allocated by this object.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_licensingWebServiceSoapClient).Dispose();
        }

        private string EncryptKey(byte[] value)
        {
            // Keys are base64-encoded before asymmetric encryption; DecryptKey reverses both
            // steps.
            return _asymCryptoService.Encrypt(COMMUNICATION_ENCRYPTION_KEY, Convert.ToBase64String(value));
        }

        private byte[] DecryptKey(string value)
        {
            return Convert.FromBase64String(_asymCryptoService.Decrypt(ADMINISTRATION_ENCRYPTION_KEY, value));
        }
    }
}
