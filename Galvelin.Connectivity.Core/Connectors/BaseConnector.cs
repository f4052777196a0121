/*
 * Base for connectors that hold connectivity settings, apply their proxy choice to the whole
 * process and hand out fresh web service instances. Settings arrive through the constructor or a
 * later SetSettings call. Either way they are stored and then WebRequest.DefaultWebProxy is
 * rewritten. That value is static and shared by every request in the process, so the connector
 * configured last decides the proxy for all of them. Subclasses must assign
 * GetNewInstanceOfWebService before WebServiceParams is read, and can wrap blocking calls in
 * InvokeRequestAsync to get a Task.
 */
namespace Galvelin.Connectivity.Core.Connectors
{
    using System;
    using System.Net;
    using System.Threading.Tasks;

    using Galvelin.Common;
    using Galvelin.Common.Extensions;
    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;
    using Galvelin.Connectivity.Settings.Exceptions;

    using log4net.Core;

    /// <summary>
    /// The base for all connector implementations.
    /// </summary>
    /// <typeparam name="T">Generic type of a class implements <see cref="IWebServiceResource"/> interface.</typeparam>
    internal abstract class BaseConnector<T> : IConnector where T : IWebServiceResource
    {
        protected BaseConnector(IConnectivitySettings settings)
        {
            this.SetSettings(settings);
        }

        /// <summary>
        /// Factory assigned by derived constructors; every read of WebServiceParams invokes it, so
        /// each read yields a new service object.
        /// </summary>
        protected Func<T> GetNewInstanceOfWebService { get; set; }

        protected Task<TResult> InvokeRequestAsync<TResult>(Func<TResult> request)
        {
            request.ThrowIfNull(nameof(request), "Request method cannot be null!");
            
            var tcs = new TaskCompletionSource<TResult>();
            // The delegate runs on a pool thread; the callback collects its outcome with
            // EndInvoke, which returns the value or rethrows whatever the request threw.
            request.BeginInvoke(
                ar =>
                {
                    try
                    {
                        tcs.SetResult(request.EndInvoke(ar));
                    }
                    catch (Exception e)
                    {
                        // Without this catch, a failing request would leave the task never
                        // completing instead of faulted.
                        tcs.SetException(e);
                    }
                },
                null);
            
            return tcs.Task;
        }

        /// <summary>
        /// Builds up a proxy settings for all further requests.
        /// </summary>
        private void UpdateProxySettingsState()
        {
            // Flags are checked in the order disabled, system, manual, so the first true one wins;
            // if none is true the method throws.
            if (this.ConnectivitySettings.ProxySettings.IsProxyDisabled)
            {
                WebRequest.DefaultWebProxy = null;
            }
            else if (this.ConnectivitySettings.ProxySettings.IsSystemProxyConfiguration)
            {
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            else if (this.ConnectivitySettings.ProxySettings.IsManualProxySettings)
            {
                WebRequest.DefaultWebProxy = new WebProxy(
                    this.ConnectivitySettings.ProxySettings.ManualSettings.GetUri(),
                    this.ConnectivitySettings.ProxySettings.ManualSettings.BypassLocal);

                var credentials = this.ConnectivitySettings.ProxySettings.ManualSettings.GetCredentials();
                // Null credentials keep the manual proxy in place but unauthenticated, with only a
                // warning logged.
                if (credentials != null)
                {
                    WebRequest.DefaultWebProxy.Credentials = credentials;
                }
                else
                {
                    "Manual proxy settings returns NULL credentials".ToLog(Level.Warn);
                }
            }
            else
            {
                throw new ConnectivitySettingsException("Something wrong with parameters of proxy.");
            }
        }

        public void SetSettings(IConnectivitySettings connectivitySettings)
        {
            connectivitySettings.ThrowIfNull(
                "Connectivity settings is not provided to initialize a connector instance.",
                null);

            this.ConnectivitySettings = connectivitySettings;
            
            this.UpdateProxySettingsState();
        }

        public IConnectivitySettings ConnectivitySettings { get; private set; }

        public IWebService WebServiceParams => (IWebService)this.GetNewInstanceOfWebService.Invoke();
    }
}
