/*
 * Wraps an ISettingsRepository as an IConnectivitySettingsModel. The repository is read once when
 * the model is built, and each getter returns one section of its ConnectivitySettings. Each Save
 * or Update writes one section back and then persists the whole repository. A null argument is
 * logged as a warning and nothing is written. RereadDataFromSource reads the repository again on
 * demand.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Extensions;
using log4net.Core;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Model
{
    public class FileRepositoryModel : IConnectivitySettingsModel
    {
        private readonly ISettingsRepository _repository;

        public FileRepositoryModel(ISettingsRepository repository)
        {
            repository.ThrowIfNull();

            _repository = repository;
            // Reading here lets the getters be used right after construction, without a separate
            // load call.
            _repository.ReadFromRepository();
        }

        /// <summary>
        /// Through the null-conditional access, each getter yields null when the repository holds
        /// no ConnectivitySettings.
        /// </summary>
        public IPostOfficeLoginsSettings GetLoginsSettings() => _repository.ConnectivitySettings?.LoginsSettings;

        public IProxySettings GetProxySettings() => _repository.ConnectivitySettings?.ProxySettings;

        public ISearchSettings GetSearchSettings() => _repository.ConnectivitySettings?.SearchSettings;

        public IWebServiceSettings GetWebServiceSettings() => _repository.ConnectivitySettings?.WebServiceSettings;

        public void Save(IPostOfficeLoginsSettings loginsSettings)
        {
            if (loginsSettings == null)
            {
                "Trying to save null as logins settings".ToLog(Level.Warn);
                return;
            }

            // The section is replaced by reference before the repository is written. Saving first
            // would persist the old section.
            _repository.ConnectivitySettings.LoginsSettings = loginsSettings;
            _repository.SaveToRepository();
        }

        /// <summary>
        /// Passes null as the login being replaced, so adding one login shares ReplaceLogin and the
        /// save with Update.
        /// </summary>
        public void Save(PostOfficeLogin login) => Update(null, login);

        public void Update(PostOfficeLogin login, PostOfficeLogin toLogin)
        {
            // Only the case where both logins are null is rejected. A single null side is handed
            // on to ReplaceLogin as it stands.
            if (login == null && toLogin == null)
            {
                "Trying to save null as login".ToLog(Level.Warn);
                return;
            }

            _repository.ConnectivitySettings.LoginsSettings.ReplaceLogin(login, toLogin);
            _repository.SaveToRepository();
        }

        public void Save(IProxySettings proxySettings)
        {
            if (proxySettings == null)
            {
                "Trying to save null as Proxy settings".ToLog(Level.Warn);
                return;
            }

            _repository.ConnectivitySettings.ProxySettings = proxySettings;
            _repository.SaveToRepository();
        }

        public void Save(ISearchSettings searchSettings)
        {
            if (searchSettings == null)
            {
                "Trying to save null as Search settings".ToLog(Level.Warn);
                return;
            }

            _repository.ConnectivitySettings.SearchSettings = searchSettings;
            _repository.SaveToRepository();
        }

        public void Save(IWebServiceSettings webServiceSettings)
        {
            if (webServiceSettings == null)
            {
                "Trying to save null as WebServer settings".ToLog(Level.Warn);
                return;
            }

            _repository.ConnectivitySettings.WebServiceSettings = webServiceSettings;
            _repository.SaveToRepository();
        }
        
        /// <summary>
        /// Reads the repository again, so later getter calls return what it now holds.
        /// </summary>
        public void RereadDataFromSource() => _repository.ReadFromRepository();
    }
}
