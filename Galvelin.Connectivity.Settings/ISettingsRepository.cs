/*
 * Loads and saves connectivity settings, exposing the current ones through a get-only property.
 */
namespace Galvelin.Connectivity.Settings
{
    public interface ISettingsRepository
    {
        IConnectivitySettings ConnectivitySettings { get; }
        
        void ReadFromRepository();
        void SaveToRepository();
    }
}
