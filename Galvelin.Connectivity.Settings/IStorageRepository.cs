/*
 * A settings repository that also exposes its underlying connectivity storage of type T.
 */
using Galvelin.Connectivity.Settings.Storage;

namespace Galvelin.Connectivity.Settings
{
    public interface IStorageRepository<T> : ISettingsRepository where T : IConnectivityStorage
    {
        T Storage { get; }
    }
}
