using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    /// <summary>
    /// Settings view for the web service settings.
    /// </summary>
    public interface IWebServiceSettingsView : ISettingsView<IWebServiceSettings>
    {
    }
}
