/*
 * Read and write access to connectivity settings: getters return logins, proxy, search and web
 * service settings, matching Save overloads take each back, Update takes an old and a new login,
 * and RereadDataFromSource reads from the source again.
 */
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Model
{
    public interface IConnectivitySettingsModel
    {
        #region Read settings

        IPostOfficeLoginsSettings GetLoginsSettings();
        IProxySettings GetProxySettings();
        ISearchSettings GetSearchSettings();
        IWebServiceSettings GetWebServiceSettings();

        #endregion

        #region Save settings

        void Save(IPostOfficeLoginsSettings loginsSettings);
        void Save(PostOfficeLogin login);
        void Update(PostOfficeLogin login, PostOfficeLogin toLogin);
        void Save(IProxySettings proxySettings);
        void Save(ISearchSettings searchSettings);
        void Save(IWebServiceSettings webServiceSettings);

        #endregion

        void RereadDataFromSource();
    }
}
