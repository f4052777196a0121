/*
 * Maps a storage of type T to connectivity settings and back, writing the requested version.
 */
using Galvelin.Connectivity.Settings.Storage;

namespace Galvelin.Connectivity.Settings.Converters
{
    public interface ISettingsConverter<T> where T : IStorage
    {
        IConnectivitySettings Convert(T storage);
        T Convert(IConnectivitySettings settings, int toVersion);
    }
}
