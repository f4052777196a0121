/*
 * Decides whether the product's license is valid by combining a local check of the key through
 * QlmLicense with an optional check against a remote licensing web service. Validate loads the
 * stored LicenseInfo from the provider, runs ValidateLicense locally and, for non-trial keys when
 * server checks are enabled and due, calls ValidateOnServer. ValidateOnServer checks the URL,
 * proxy, reachability and clock difference before delegating to a web service object made by the
 * factory. A server answer can replace the key, revoke it or override the local result, and
 * changed license data is saved back through the provider. A separate Timer raises
 * MidnightValidate once a day starting at the next midnight; Dispose stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services.Contracts;
using QlmLicenseLib;
using System.Threading;
using System.Net.Configuration;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services;

namespace Galvelin.Common.Licensing.Services
{
    /// <summary>
    /// Implementation of ILicenseManager for Expose product with QlmLicense.
    /// </summary>
    public class LicenseManager : ILicenseManager, IDisposable
    {
        /// <summary>
        /// Null until StartMidnightTimer runs and again after StopMidnightTimer.
        /// </summary>
        private Timer _timer;
        private readonly ILicensingWebServiceFactory _licensingWebServiceFactory;

        /// <summary>
        /// Constructs LicenseManager.
        /// </summary>
        /// <param name="productInfo">Extended information about product (since QlmLicenseLib doesn't provide some important attributes of product).</param>
        /// <param name="validationSettings">Settings for configuring validation behavior.</param>
        /// <param name="licenseInfoProvider">Provides information about license and customer.</param>
        /// <param name="licensingWebServiceFactory"></param>
        public LicenseManager(ProductInfo productInfo, ValidationSettings validationSettings,
            ILicenseInfoProvider licenseInfoProvider, ILicensingWebServiceFactory licensingWebServiceFactory)
        {
            _licensingWebServiceFactory = licensingWebServiceFactory;
            ProductInfo = productInfo;
            LicenseInfoProvider = licenseInfoProvider;
            ValidationSettings = validationSettings;
        }

        /// <summary>
        /// Settings for configuring validation behavior.
        /// </summary>
        public ValidationSettings ValidationSettings { get; set; }

        /// <summary>
        /// Gets extended information about product (since QlmLicenseLib doesn't provide some important attributes of product).
        /// </summary>
        public ProductInfo ProductInfo { get; private set; }

        /// <summary>
        /// Gets results from last execution of Validate().
        /// </summary>
        public ValidationResult LastValidationResult { get; private set; }

        /// <summary>
        /// Gets provider of information about licence and customer.
        /// </summary>
        public ILicenseInfoProvider LicenseInfoProvider { get; private set; }

        /// <summary>
        /// Occurs at midnight.
        /// </summary>
        public event MidnightValidateEventHandler MidnightValidate;

        /// <summary>
        /// Validates license key.
        /// </summary>
        /// <param name="ignoreLastServerCheck">if set to <c>true</c> [ignore last server check].</param>
        /// <param name="ignoreTrustedCustomer">if set to <c>true</c> [ignore trusted customer].</param>
        /// <returns></returns>
        public ValidationResult Validate(bool ignoreLastServerCheck = false, bool ignoreTrustedCustomer = false)
        {
            // Each call rereads the stored data, so a key saved by another instance is picked up.
            var licenseInfo = LicenseInfoProvider.GetLicenseInfo();
            var validationResult = ValidateLicense(licenseInfo.LicenseKey);

            // Trial keys and a disabled server check skip the whole remote step; only the local
            // result, plus stored organization data, is returned.
            if (!validationResult.IsTrial && ValidationSettings.CheckOnServer)
            {
                // Trusted customers skip the server unless the caller forces the check with
                // ignoreTrustedCustomer.
                if (ignoreTrustedCustomer || !licenseInfo.IsTrustedCustomer)
                {
                    // The check is due once LastServerCheck plus ServerCheckDays is in the past;
                    // for example, a last check 10 days ago with ServerCheckDays 7 is 3 days
                    // overdue. ignoreLastServerCheck forces it regardless.
                    if (licenseInfo.LastServerCheck.AddDays(ValidationSettings.ServerCheckDays) < DateTime.Now || ignoreLastServerCheck)
                    {
                        ValidationResult serverValidationResult = ValidateOnServer(licenseInfo.LicenseKey);

                        // Only a valid answer moves LastServerCheck forward, so after a rejected
                        // or failed call the server is asked again on the next Validate.
                        if (serverValidationResult.IsValid)
                        {
                            licenseInfo.LastServerCheck = DateTime.Now;
                            licenseInfo.OrganizationLicenses = serverValidationResult.OrganizationLicenses;
                            licenseInfo.IsTrustedCustomer = serverValidationResult.IsTrustedCustomer;
                            LicenseInfoProvider.SaveLicenseInfo(licenseInfo);
                        }

                        // The server can issue a replacement key; it is checked by a second server
                        // call before the local key is switched to it.
                        if (!string.IsNullOrWhiteSpace(serverValidationResult.NewLicenseKey))
                        {
                            ValidationResult newServerValidationResult =
                                ValidateOnServer(serverValidationResult.NewLicenseKey);

                            if (newServerValidationResult.IsValid)
                            {
                                licenseInfo.LicenseKey = serverValidationResult.NewLicenseKey;
                                // The local result is recomputed for the new key so features,
                                // trial and expiry state describe the key now stored.
                                validationResult = ValidateLicense(licenseInfo.LicenseKey);
                                validationResult.NewLicenseKey = newServerValidationResult.NewLicenseKey;
                                licenseInfo.LastServerCheck = DateTime.Now;
                                licenseInfo.OrganizationLicenses = newServerValidationResult.OrganizationLicenses;
                                licenseInfo.IsTrustedCustomer = newServerValidationResult.IsTrustedCustomer;
                                LicenseInfoProvider.SaveLicenseInfo(licenseInfo);
                            }
                            else
                            {
                                // When the replacement is rejected, the result becomes invalid
                                // with the server's message, yet the replacement key is still
                                // stored below in place of the old one.
                                validationResult.NewLicenseKey = newServerValidationResult.NewLicenseKey;
                                validationResult.IsValid = false;
                                validationResult.Message = newServerValidationResult.Message;
                                validationResult.IsKeyRevoked = newServerValidationResult.IsKeyRevoked;
                                if (validationResult.IsKeyRevoked)
                                {
                                    // -1 remaining days marks a revoked key, the same value used
                                    // when no replacement is involved.
                                    validationResult.RemainingDays = -1;
                                }
                                licenseInfo.LicenseKey = serverValidationResult.NewLicenseKey;
                                licenseInfo.OrganizationLicenses = newServerValidationResult.OrganizationLicenses;
                                licenseInfo.IsTrustedCustomer = newServerValidationResult.IsTrustedCustomer;
                                LicenseInfoProvider.SaveLicenseInfo(licenseInfo);
                            }
                        }
                        else if (validationResult.IsValid && serverValidationResult.IsKeyRevoked)
                        {
                            validationResult.IsValid = false;
                            validationResult.Message = serverValidationResult.Message;
                            validationResult.IsKeyRevoked = true;
                            validationResult.RemainingDays = -1;
                        }
                        else if (validationResult.IsValid && (!serverValidationResult.IsValid))
                        {
                            // Any other server rejection of a locally valid key returns the server
                            // result in full, including its message. A locally invalid result is
                            // kept as it is whatever the server says.
                            validationResult = serverValidationResult;
                        }
                    }
                }
            }
            // Copied from stored data on every path, so even when the server step is skipped the
            // result reports the last known organization licenses and trust flag.
            validationResult.OrganizationLicenses = licenseInfo.OrganizationLicenses;
            validationResult.IsTrustedCustomer = licenseInfo.IsTrustedCustomer;
            LastValidationResult = validationResult;
            return validationResult;
        }

        /// <summary>
        /// Starts the timer at midnight. Stops it if it has been started.
        /// </summary>
        public void StartMidnightTimer()
        {
            if (_timer != null)
            {
                // Disposing the previous timer keeps two timers from raising the event.
                _timer.Dispose();
            }
            // A Timer created without a due time does not fire until Change sets one.
            _timer = new Timer(TimerCallback);
            DateTime now = DateTime.Now;
            // Start of the next day; for example, at 22:30 the due time is 1 h 30 min, after which
            // the one-day period repeats the callback.
            DateTime todayAtMidnight = now.Date.AddDays(1);
            _timer.Change(todayAtMidnight - now, new TimeSpan(1, 0, 0, 0));
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void StopMidnightTimer()
        {
            if (_timer != null)
            {
                _timer.Dispose();
            }
            // Clearing the field lets StartMidnightTimer and Dispose be called again without
            // disposing twice.
            _timer = null;
        }

        /// <summary>
        /// Releases all resources allocated by this object.
        /// </summary>
        public void Dispose()
        {
            StopMidnightTimer();
        }

        /// <summary>
        /// Returns a new QlmLicense defined with the product's identity, keys and public key; the
        /// caller owns it and disposes it, as ValidateLicense does with using.
        /// </summary>
        private QlmLicense GetQlmLicense()
        {
            var license = new QlmLicense();
            license.DefineProduct(ProductInfo.Id, ProductInfo.Name, ProductInfo.MajorVersion,
                 ProductInfo.MinorVersion, ProductInfo.EncryptionKey, ProductInfo.Guid);
            license.PublicKey = ProductInfo.PublicKey;
            return license;
        }

        private ValidationResult ValidateLicense(string licenseKey)
        {
            using (var license = GetQlmLicense())
            {
                var result = new ValidationResult();
                string key = licenseKey;
                // An empty stored key falls back to DefaultTrialKey; with neither, the result
                // stays invalid with only a message.
                if (string.IsNullOrEmpty(key))
                {
                    if (string.IsNullOrEmpty(ValidationSettings.DefaultTrialKey))
                    {
                        result.Message = LICENSE_KEYS_NOT_SPECIFIED;
                        return result;
                    }
                    key = ValidationSettings.DefaultTrialKey;
                }

                // The library's message becomes the base message and is rewritten or replaced in
                // the steps below.
                result.Message = license.ValidateLicense(key);

                ELicenseStatus status = license.GetStatus();
                // Unknown product, product mismatch or machine mismatch ends here with IsValid
                // false and only the library message.
                if (IsTrue(status, ELicenseStatus.eLicenseStatus_ProductUnknown) ||
                    IsTrue(status, ELicenseStatus.eLicenseStatus_ProductMismatch) ||
                    IsTrue(status, ELicenseStatus.eLicenseStatus_FixedMachineMismatch))
                {
                    return result;
                }

                // Tampered and wrong-version keys return early with a flag, so they get no
                // remaining days and no features.
                if (IsTrue(status, ELicenseStatus.eLicenseStatus_Tampered))
                {
                    result.IsKeyTempered = true;
                    return result;
                }

                if (IsTrue(status, ELicenseStatus.eLicenseStatus_VersionMismatch))
                {
                    result.IsWrongVersion = true;
                    return result;
                }

                // Compares the effective key, so a stored key equal to the trial key also counts
                // as trial, and the library message is dropped.
                if (key == ValidationSettings.DefaultTrialKey)
                {
                    result.IsTrial = true;
                    result.Message = string.Empty;
                }

                // Expiry is taken either from the status flag or from a negative DaysLeft.
                if (IsTrue(status, ELicenseStatus.eLicenseStatus_Expired) ||
                    license.DaysLeft < 0)
                {
                    result.IsExpired = true;
                    // A MinValue expiry date means no date is known, so the message omits it;
                    // otherwise the date is shown as dd-MMM-yyyy.
                    result.Message = license.ExpiryDate == DateTime.MinValue ?
                        string.Format(LICENSE_KEY_EXPIRED, ProductInfo.Name) :
                        string.Format(LICENSE_KEY_EXPIRED_DATE, ProductInfo.Name, license.ExpiryDate.ToFormattedString("dd-MMM-yyyy"));
                }
                else
                {
                    result.IsValid = true;
                    result.RemainingDays = license.DaysLeft;
                    // Reformats a date inside the library message: the text from the phrase up to
                    // the last period is the date. If either is missing, the message is left
                    // unchanged.
                    int index = result.Message.IndexOf(EXPIRES_ON);
                    int lastIndexOf = result.Message.LastIndexOf(".");
                    if (index > -1 && lastIndexOf > -1)
                    {
                        // 11 skips the 10 characters of "expires on" and the space after them; for
                        // "... expires on X." the substring is X, and it is replaced only if
                        // DateTime.TryParse accepts it.
                        index += 11;
                        string dateString = result.Message.Substring(index, lastIndexOf - index);
                        DateTime date;
                        if (DateTime.TryParse(dateString, out date))
                        {
                            result.Message = result.Message.Replace(dateString, date.ToFormattedString("dd-MMM-yyyy"));
                        }
                    }
                }

                //QlmLicenceLib.ValidateLicense returns Valid status if license type is Concurrent.
                if (!result.IsTrial && result.IsValid && license.LicenseType == ELicenseType.eLicenseType_Day_Concurrent)
                {
                    result.IsValid = false;
                }

                // Features are attached to every result that gets this far, including expired and
                // day-concurrent ones.
                result.Features = GetFeatures(license);
                return result;
            }
        }

        /// <summary>
        /// Every problem becomes an invalid result with a message instead of an exception, so
        /// Validate can treat it like a server rejection.
        /// </summary>
        private ValidationResult ValidateOnServer(string licenseKey)
        {
            var result = new ValidationResult();
            if (string.IsNullOrEmpty(ValidationSettings.WebServiceUrl))
            {
                result.Message = WEB_SERVICE_NOT_SPECIFIED;
                return result;
            }

            Uri uri;
            // Only absolute URLs are accepted; a relative or malformed one returns the formatted
            // message.
            if (!Uri.TryCreate(ValidationSettings.WebServiceUrl, UriKind.Absolute, out uri))
            {
                result.Message = string.Format(WEB_SERVICE_WRONG_URL, ValidationSettings.WebServiceUrl);
                return result;
            }

            IWebProxy proxy;
            try
            {
                proxy = GetProxy();
                // A plain HTTP request probes the URL before any SOAP call. GetResponse throws
                // WebException for error status codes, so most unreachable-server cases arrive in
                // the catch below with the exception text added.
                if (!CheckWebServiceAccess(proxy))
                {
                    result.Message = string.Format(WEB_SERVICE_NOT_AVAILABLE, ValidationSettings.WebServiceUrl);
                    return result;
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                result.Message = string.Format("{0} Error: {1}", string.Format(WEB_SERVICE_NOT_AVAILABLE,
                    ValidationSettings.WebServiceUrl), ex.Message);
                return result;
            }

            try
            {
                using (var webService = _licensingWebServiceFactory.CreateLicensingWebService())
                {
                    webService.Initialize(uri, proxy);
                    // With CheckServerTime, a clock difference over 24 hours in either direction
                    // rejects the check; for example, a server 30 hours behind gives -30, whose
                    // absolute value exceeds 24, and the message reports -30.
                    if (ValidationSettings.CheckServerTime)
                    {
                        TimeSpan difference = webService.GetServerDate() - DateTime.Now;
                        if (Math.Abs(difference.TotalHours) > 24)
                        {
                            result.Message = string.Format(SERVER_TIME_DIFFERS, difference.TotalHours);
                            return result;
                        }
                    }

                    // The server's result is returned unchanged; the using block disposes the web
                    // service object on every path.
                    return webService.ValidateOnServer(licenseKey);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the service call, including decryption or deserialization of the
                // reply, become an invalid result carrying the exception message.
                LoggingService.Log.Error(ex.ToString());
                result.IsValid = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// True when the bits of one value are all contained in the other; for example, status 0110
        /// and flag 0010 give 0010, which equals the flag.
        /// </summary>
        private bool IsTrue(ELicenseStatus nVal1, ELicenseStatus nVal2)
        {
            bool ret = false;
            if ((nVal1 & nVal2) == nVal1 || (nVal1 & nVal2) == nVal2)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Same bit test for plain integers, used by GetFeatures.
        /// </summary>
        private bool IsTrue(int nVal1, int nVal2)
        {
            bool ret = false;
            if ((nVal1 & nVal2) == nVal1 || (nVal1 & nVal2) == nVal2)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Runs on a thread-pool thread; with no subscribers nothing happens.
        /// </summary>
        private void TimerCallback(object obj)
        {
            if (MidnightValidate != null)
            {
                MidnightValidate();
            }
        }

        private bool CheckWebServiceAccess(IWebProxy proxy = null)
        {
            // Sets the process-wide default proxy, so it affects every later WebRequest in the
            // application, not only this probe.
            WebRequest.DefaultWebProxy = proxy;
            using (var response = (HttpWebResponse)WebRequest.Create(ValidationSettings.WebServiceUrl).GetResponse())
            {
                // Only status 200 counts as reachable; other success codes return false.
                return (response.StatusCode == HttpStatusCode.OK);
            }
        }

        /// <summary>
        /// Turns the library's feature sets into Feature entries. Only the first four sets and the
        /// lowest 8 bits of each are read; for example, set 1 with value 5 yields Id 1 and Id 4,
        /// both with Set 1.
        /// </summary>
        private IList<Feature> GetFeatures(QlmLicense license)
        {
            int[] featueries = license.GetFeatures();
            if (!featueries.Any(x => x != 0))
            {
                // All-zero sets give null rather than an empty list.
                return null;
            }

            var features = new List<Feature>();
            for (int i = 0; i < 4; i++)
            {
                if (featueries[i] != 0)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        int val = (1 << j);
                        if (IsTrue(featueries[i], val))
                        {
                            features.Add(new Feature { Id = val, Set = i });
                        }
                    }
                }
            }
            return features;
        }

        /// <summary>
        /// Returns null when no proxy is configured.
        /// </summary>
        private IWebProxy GetProxy()
        {
            if (!ValidationSettings.UseProxy)
            {
                LoggingService.Log.Info(PROXY_IS_NOT_USED);
                return null;
            }

            var proxyUriBuilder = new UriBuilder(ValidationSettings.ProxyAddress);
            // A port of -1 keeps whatever port the address itself gives.
            if (ValidationSettings.ProxyPort != -1)
            {
                proxyUriBuilder.Port = ValidationSettings.ProxyPort;
            }

            LoggingService.Log.Info(string.Format(PROXY_WILL_BE_USED, proxyUriBuilder.Uri.ToString()));

            IWebProxy proxy;
            // Explicit credentials are used when either login or password is set; otherwise the
            // current user's default credentials are used.
            if (!String.IsNullOrWhiteSpace(ValidationSettings.ProxyLogin) || !String.IsNullOrWhiteSpace(ValidationSettings.ProxyPassword))
            {
                // The password is logged only as Specified or Unspecified, never its value.
                LoggingService.Log.Info(string.Format(PROXY_WILL_BE_CREATED,
                    string.IsNullOrEmpty(ValidationSettings.ProxyLogin) ? UNSPECIFIED : ValidationSettings.ProxyLogin,
                    string.IsNullOrEmpty(ValidationSettings.ProxyPassword) ? UNSPECIFIED : SPECIFIED));

                ICredentials credentials = new NetworkCredential(ValidationSettings.ProxyLogin, ValidationSettings.ProxyPassword);
                proxy = new WebProxy(proxyUriBuilder.Uri, ValidationSettings.BypassLocal, null, credentials);
            }
            else
            {
                LoggingService.Log.Info(PROXY_WILL_BE_CREATED_WITH_DEFAULT_CREDENTIALS);

                proxy = new WebProxy(proxyUriBuilder.Uri, ValidationSettings.BypassLocal) { UseDefaultCredentials = true };
            }

            LoggingService.Log.Info(PROXY_CREATED_SUCCESSFULLY);
            return proxy;
        }

        /// <summary>
        /// Message templates; the {0} and {1} placeholders are filled with string.Format by the
        /// callers above.
        /// </summary>
        private static readonly string WEB_SERVICE_NOT_AVAILABLE = "Web service {0} is not available. Please check your internet connection or contact your administrator.";
        private static readonly string WEB_SERVICE_NOT_SPECIFIED = "Web service URL is not specified.";
        private static readonly string WEB_SERVICE_WRONG_URL = "Url {0} has wrong format.";
        private static readonly string LICENSE_KEYS_NOT_SPECIFIED = "Validation was unsuccessful. License and trial keys are not specified.";
        private static readonly string LICENSE_KEY_EXPIRED_DATE = "Your license of {0} expired on {1}.";
        private static readonly string LICENSE_KEY_EXPIRED = "Your license of {0} expired.";
        private static readonly string SERVER_TIME_DIFFERS = "The time on this computer does not match the server time. The difference is {0} hours.";
        /// <summary>
        /// Searched for in the library message; its length is part of the 11-character offset in
        /// ValidateLicense.
        /// </summary>
        private static readonly string EXPIRES_ON = "expires on";
        private static readonly string PROXY_IS_NOT_USED = "Proxy is not used to connect to the License Server.";
        private static readonly string PROXY_WILL_BE_USED = "Proxy {0} will be used to connect to the License Server.";
        private static readonly string PROXY_WILL_BE_CREATED = "Proxy will be created with login {0} and password {1}.";
        private static readonly string PROXY_WILL_BE_CREATED_WITH_DEFAULT_CREDENTIALS = "Proxy will be created with default credentials.";
        private static readonly string PROXY_CREATED_SUCCESSFULLY = "Proxy has been successfully created.";
        private static readonly string UNSPECIFIED = "Unspecified";
        private static readonly string SPECIFIED = "Specified";
    }
}
