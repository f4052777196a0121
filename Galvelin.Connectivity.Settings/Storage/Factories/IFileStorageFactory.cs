/*
 * Hands out IFileStorage instances through a single parameterless Create method.
 */
namespace Galvelin.Connectivity.Settings.Storage.Factories
{
    public interface IFileStorageFactory
    {
        IFileStorage Create();
    }
}
