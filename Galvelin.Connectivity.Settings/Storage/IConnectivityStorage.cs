/*
 * A flat storage shape for connectivity settings. The version, debug flag and thread count are
 * plain values, and each settings group, plus additional settings, is kept as a JSON string.
 */
namespace Galvelin.Connectivity.Settings.Storage
{
    public interface IConnectivityStorage : IStorage
    {
        int Version { get; set; }
        bool IsDebug { get; set; }
        int CountOfParallelThread { get; set; }

        string SearchSettingsJson { get; set; }
        string WebServiceSettingsJson { get; set; }
        string LoginsSettingsJson { get; set; }
        string ProxySettingsJson { get; set; }

        string AdditionalSettingsJson { get; set; }
    }
}
