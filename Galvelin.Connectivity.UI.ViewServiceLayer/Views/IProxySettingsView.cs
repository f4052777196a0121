using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    /// <summary>
    /// Settings view for the proxy settings.
    /// </summary>
    public interface IProxySettingsView : ISettingsView<IProxySettings>
    {
    }
}
