/*
 * A connectivity storage backed by a file, exposing the file name and whether the file is local.
 */
namespace Galvelin.Connectivity.Settings.Storage
{
    public interface IFileStorage : IConnectivityStorage
    {
        string FileName { get; }
        bool IsLocalFile { get; }
    }
}
