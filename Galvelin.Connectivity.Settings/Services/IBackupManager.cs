/*
 * Backs up a file storage, returning a string, and copies the backup file into the local
 * directory.
 */
using Galvelin.Connectivity.Settings.Storage;

namespace Galvelin.Connectivity.Settings.Services
{
    public interface IBackupManager
    {
        string MakeBackup(IFileStorage storage);

        void CopyBackupFileToLocalDir();
    }
}
