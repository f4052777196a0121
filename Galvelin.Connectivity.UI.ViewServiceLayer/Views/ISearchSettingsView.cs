using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    /// <summary>
    /// Settings view for the search settings.
    /// </summary>
    public interface ISearchSettingsView : ISettingsView<ISearchSettings>
    {
    }
}
